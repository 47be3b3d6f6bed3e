using DAO;
using System;
using System.Data;
using Utilitarios;
using VO;

namespace BO
{
    /// <summary>
    /// Business object for livestock output; inherits ProducaoPecuariaVO and delegates to
    /// ProducaoPecuariaDAO.
    /// </summary>
    public class ProducaoPecuariaBO : ProducaoPecuariaVO
    {
        ProducaoPecuariaDAO _producaoPecuariaDAO;

        public ProducaoPecuariaBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            _producaoPecuariaDAO = new ProducaoPecuariaDAO(ref persistencia);
        }

        /// <summary>
        /// The parameters are named periodoManejo, but they are passed on as the livestock period
        /// bounds.
        /// </summary>
        public DataTable selectProducaoPecuaria(int[] arrGeocodigoLocal, String[] arrNomeLocal,
            Util.EscalaLocal escalaAgrupamento, int periodoManejoInicio, int periodoManejoFim, Boolean sumarizarPorLocal)
        {
            return _producaoPecuariaDAO.selectProducaoPecuaria(arrGeocodigoLocal, arrNomeLocal,
                escalaAgrupamento, periodoManejoInicio, periodoManejoFim, sumarizarPorLocal);
        }
    }
}
