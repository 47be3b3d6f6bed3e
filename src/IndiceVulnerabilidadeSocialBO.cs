using System;
using DAO;
using Utilitarios;
using System.Data;
using VO;

namespace BO
{
    /// <summary>
    /// Business object for the social vulnerability index; inherits the VO and defers all work to
    /// the DAO.
    /// </summary>
    public class IndiceVulnerabilidadeSocialBO : IndiceVulnerabilidadeSocialVO
    {
        IndiceVulnerabilidadeSocialDAO _indiceVulnerabilidadeSocialDAO;

        public IndiceVulnerabilidadeSocialBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            _indiceVulnerabilidadeSocialDAO = new IndiceVulnerabilidadeSocialDAO(ref persistencia);
        }

        /// <summary>
        /// Passes the period bounds unchecked. sumarizarPorLocal is handed to the DAO, which
        /// decides what summarising by place means.
        /// </summary>
        public DataTable selectIndiceVulnerabilidadeSocial(int[] arrGeocodigoLocal, String[] arrNomeLocal,
            Util.EscalaLocal escalaAgrupamento, int periodoInicio, int periodoFim, Boolean sumarizarPorLocal)
        {
            return _indiceVulnerabilidadeSocialDAO.selectIndiceVulnerabilidadeSocial(arrGeocodigoLocal, arrNomeLocal,
                escalaAgrupamento, periodoInicio, periodoFim, sumarizarPorLocal);
        }
    }
}
