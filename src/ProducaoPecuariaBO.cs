/*
 * Livestock production queries pass from here to ProducaoPecuariaDAO, which receives the
 * persistence variable handed in at construction.
 */
using DAO;
using System;
using System.Data;
using Utilitarios;
using VO;

namespace BO
{
    public class ProducaoPecuariaBO : ProducaoPecuariaVO
    {
        ProducaoPecuariaDAO _producaoPecuariaDAO;

        public ProducaoPecuariaBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            _producaoPecuariaDAO = new ProducaoPecuariaDAO(ref persistencia);
        }

        /// <summary>
        /// sumarizarPorLocal is forwarded unchanged, so the DAO decides how summarising by place
        /// changes the returned rows.
        /// </summary>
        public DataTable selectProducaoPecuaria(int[] arrGeocodigoLocal, String[] arrNomeLocal,
            Util.EscalaLocal escalaAgrupamento, int periodoInicio, int periodoFim, Boolean sumarizarPorLocal)
        {
            return _producaoPecuariaDAO.selectProducaoPecuaria(arrGeocodigoLocal, arrNomeLocal,
                escalaAgrupamento, periodoInicio, periodoFim, sumarizarPorLocal);
        }
    }
}
