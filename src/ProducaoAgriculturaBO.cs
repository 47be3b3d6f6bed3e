/*
 * Agricultural production lookups go through one ProducaoAgriculturaDAO. The class also inherits
 * the members of ProducaoAgriculturaVO.
 */
using DAO;
using System;
using System.Data;
using Utilitarios;
using VO;

namespace BO
{
    public class ProducaoAgriculturaBO : ProducaoAgriculturaVO
    {
        ProducaoAgriculturaDAO _producaoAgriculturaDAO;

        public ProducaoAgriculturaBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            _producaoAgriculturaDAO = new ProducaoAgriculturaDAO(ref persistencia);
        }

        /// <summary>
        /// Besides places and period, this query narrows by culture ids and types. All eight
        /// arguments go to the DAO in the same order they arrive, and none is checked here.
        /// </summary>
        public DataTable selectProducaoAgricultura(int[] arrGeocodigoLocal, String[] arrNomeLocal,
            Util.EscalaLocal escalaAgrupamento, int periodoInicio, int periodoFim, Guid?[] arrIdCultura, Util.TipoCultura[] arrTipoCultura, Boolean sumarizarPorLocal)
        {
            return _producaoAgriculturaDAO.selectProducaoAgricultura(arrGeocodigoLocal, arrNomeLocal,
                escalaAgrupamento, periodoInicio, periodoFim, arrIdCultura, arrTipoCultura, sumarizarPorLocal);
        }
    }
}
