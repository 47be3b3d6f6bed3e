/*
 * Supplies the year and month lists for each data theme by calling TempoDAO. Each method passes
 * its optional starting value straight through, null included.
 */
using DAO;
using Utilitarios;
using System.Data;
using VO;

namespace BO
{
    public class TempoBO : TempoVO
    {
        TempoDAO _tempoDAO;

        public TempoBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            _tempoDAO = new TempoDAO(ref persistencia);
        }

        public DataTable selectAnoProducao(int? anoInicial)
        {
            return _tempoDAO.selectAnoProducao(anoInicial);
        }

        /// <summary>
        /// Calls the DAO's production-year query, so for the same anoInicial it returns the same
        /// table as selectAnoProducao.
        /// </summary>
        public DataTable selectAnoPecuaria(int? anoInicial)
        {
            return _tempoDAO.selectAnoProducao(anoInicial);
        }

        public DataTable selectAnoManejo(int? anoInicial)
        {
            return _tempoDAO.selectAnoManejo(anoInicial);
        }

        /// <summary>
        /// Takes a starting month rather than a year, unlike every other method in this class.
        /// </summary>
        public DataTable selectMesClima(int? mesInicial)
        {
            return _tempoDAO.selectMesClima(mesInicial);
        }

        public DataTable selectAnoIVS(int? anoInicial)
        {
            return _tempoDAO.selectAnoIVS(anoInicial);
        }
    }
}
