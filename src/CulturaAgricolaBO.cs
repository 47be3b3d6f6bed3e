/*
 * Sends crop queries to one CulturaAgricolaDAO built from the caller's persistence object. Both
 * overloads return the DAO's DataTable as is, with no filtering or validation here.
 */
using DAO;
using System;
using System.Data;
using Utilitarios;
using VO;

namespace BO
{
    public class CulturaAgricolaBO : CulturaAgricolaVO
    {
        CulturaAgricolaDAO _culturaAgricolaDAO;

        public CulturaAgricolaBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            _culturaAgricolaDAO = new CulturaAgricolaDAO(ref persistencia);
        }

        public DataTable selectCulturaAgricola(Util.TipoCultura tipoCultura)
        {
            return _culturaAgricolaDAO.selectCulturaAgricola(tipoCultura);
        }

        /// <summary>
        /// Null entries in arrIdCultura and a null geocodigoLocal reach the DAO untouched, so how
        /// they narrow the result is decided there.
        /// </summary>
        public DataTable selectCulturaAgricola(Guid?[] arrIdCultura, Util.TipoCultura[] arrTipoCultura,
            int? geocodigoLocal, String nomeLocal, Util.EscalaLocal escalaAgrupamento)
        {
            return _culturaAgricolaDAO.selectCulturaAgricola(arrIdCultura, arrTipoCultura, geocodigoLocal, nomeLocal, escalaAgrupamento);
        }
    }
}
