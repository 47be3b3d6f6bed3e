/*
 * Wraps EstacaoDAO for station lookups. One overload filters by places, a period, and a sampling
 * mode plus filter string for each variable. The other looks stations up by id and place. Every
 * argument passes straight through, so any validation rests with the DAO.
 */
using System;
using DAO;
using Utilitarios;
using System.Data;
using VO;

namespace BO
{
    public class EstacaoBO : EstacaoVO
    {
        EstacaoDAO _estacaoDAO;

        public EstacaoBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            // The persistence variable is passed on by reference, so the DAO constructor receives
            // the caller's variable itself rather than a copy of it.
            _estacaoDAO = new EstacaoDAO(ref persistencia);
        }

        public DataTable selectEstacao(int[] arrGeocodigoLocal, String[] arrNomeLocal,
            Util.EscalaLocal escalaAgrupamento, int periodoInicio, int periodoFim, Util.Amostragem amostragemTemp,
            Util.Amostragem amostragemPrec, Util.Amostragem amostragemEtp, Util.Amostragem amostragemArm, Util.Amostragem amostragemEtr,
            Util.Amostragem amostragemAlt, Util.Amostragem amostragemDef, Util.Amostragem amostragemExc, String filtroTemp,
            String filtroPrec, String filtroEtp, String filtroArm, string filtroEtr, string filtroAlt, string filtroDef, String filtroExc)
        {
            // The arguments are forwarded by position, so any change to this list must match the
            // DAO's parameter order. Otherwise values land in the wrong slots.
            return _estacaoDAO.selectEstacao(arrGeocodigoLocal, arrNomeLocal,
                escalaAgrupamento, periodoInicio, periodoFim, amostragemTemp,
                amostragemPrec, amostragemEtp, amostragemArm, amostragemEtr,
                amostragemAlt, amostragemDef, amostragemExc, filtroTemp,
                filtroPrec, filtroEtp, filtroArm, filtroEtr, filtroAlt, filtroDef, filtroExc);
        }

        public DataTable selectEstacao(Guid?[] arrIdEstacao, int? geocodigoLocal,
         String nomeLocal, Util.EscalaLocal escalaAgrupamento)
        {
            return _estacaoDAO.selectEstacao(arrIdEstacao, geocodigoLocal, nomeLocal, escalaAgrupamento);
        }
    }
}
