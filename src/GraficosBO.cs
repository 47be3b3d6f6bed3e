/*
 * Supplies the data behind charts and reports for a chosen place by delegating to a single
 * GraficosDAO. Chart queries return DataView and report queries return DataTable, exactly as the
 * DAO produces them. selectNomeLocal is the only method that builds a value itself, labelling a
 * place name with its scale. The station-based chart methods cut the last three characters off the
 * station name before the DAO sees it.
 */
using DAO;
using System;
using System.Data;
using Utilitarios;

namespace BO
{
    public class GraficosBO
    {
        /// <summary>
        /// Created once in the constructor and shared by every query of this instance.
        /// </summary>
        private GraficosDAO _graficosDAO;

        public GraficosBO(ref PERSISTENCIA.Persistencia persistencia)
        {
            _graficosDAO = new GraficosDAO(ref persistencia);
        }
        /// <summary>
        /// Builds a caption from the name the DAO returns for the geocode, prefixed with a
        /// Portuguese label for its scale. For example, a municipality whose DAO name is "Alfa"
        /// yields "Município: Alfa". Each labelled case makes exactly one DAO call.
        /// </summary>
        public String selectNomeLocal(int geocodigoLocal, Util.EscalaLocal escalaAgrupamento)
        {
            switch (escalaAgrupamento)
            {
                case Util.EscalaLocal.Municipio:
                    return "Município: " + _graficosDAO.selectNomeLocal(geocodigoLocal, escalaAgrupamento);

                case Util.EscalaLocal.Microrregiao:
                    return "Microrregião: " + _graficosDAO.selectNomeLocal(geocodigoLocal, escalaAgrupamento);

                case Util.EscalaLocal.Mesorregiao:
                    return "Mesorregião: " + _graficosDAO.selectNomeLocal(geocodigoLocal, escalaAgrupamento);

                case Util.EscalaLocal.Estado:
                    return "Estado: " + _graficosDAO.selectNomeLocal(geocodigoLocal, escalaAgrupamento);

                // Any scale outside the four listed returns an empty caption without querying the
                // DAO at all.
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns the DAO's view unchanged. A null geocodigoLocal or nomeLocal is forwarded as
        /// given, and the DAO decides how it is treated.
        /// </summary>
        public DataView selectEvolucaoManejo(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento)
        {
            return _graficosDAO.selectEvolucaoManejo(geocodigoLocal, nomeLocal, escalaAgrupamento);
        }

        public DataView selectEvolucaoManejoPecuaria(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento)
        {
            return _graficosDAO.selectEvolucaoManejoPecuaria(geocodigoLocal, nomeLocal, escalaAgrupamento);
        }


        public DataView selectEvolucaoManejoAgricultura(int? geocodigoLocal, string nomeLocal, String culturaAgricola, Util.EscalaLocal escalaAgrupamento)
        {
            return _graficosDAO.selectEvolucaoManejoAgricultura(geocodigoLocal, nomeLocal, culturaAgricola, escalaAgrupamento);
        }

        /// <summary>
        /// The public name drops "Evolucao", but the call goes to the DAO's
        /// selectEvolucaoAgriculturaArea. The production and production-value methods below follow
        /// the same pattern.
        /// </summary>
        public DataView selectAgriculturaArea(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeCulturaAgricola)
        {
            return _graficosDAO.selectEvolucaoAgriculturaArea(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeCulturaAgricola);
        }

        public DataView selectAgriculturaProducao(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeCulturaAgricola)
        {
            return _graficosDAO.selectEvolucaoAgriculturaProducao(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeCulturaAgricola);
        }

        public DataView selectAgriculturaValorProducao(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeCulturaAgricola)
        {
            return _graficosDAO.selectEvolucaoAgriculturaValorProducao(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeCulturaAgricola);
        }
        // NA ESTACAO

        public string selectTipoSolo(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeAltitudeEstacao)
        {
            // Removes the last three characters of nomeAltitudeEstacao before the query, so a
            // 12-character value reaches the DAO as its first 9. A value shorter than three
            // characters makes Substring throw ArgumentOutOfRangeException, and null throws
            // NullReferenceException.
            return _graficosDAO.selectTipoSolo(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeAltitudeEstacao.Substring(0, nomeAltitudeEstacao.Length - 3));
        }

        public DataView selectFatoresMeteorologicos(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeAltitudeEstacao)
        {
            // Trims the station argument exactly as selectTipoSolo does, so the DAO only ever sees
            // the shortened name.
            return _graficosDAO.selectFatoresMeteorologicos(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeAltitudeEstacao.Substring(0, nomeAltitudeEstacao.Length - 3));
        }

        public DataView selectBalancoHidricoExtratoSimples(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeEstacao)
        {
            // All four water-balance methods apply the same three-character trim to nomeEstacao.
            // Callers must therefore pass the name with those three trailing characters still
            // attached, or the real name loses its end.
            return _graficosDAO.selectBalancoHidricoExtratoSimples(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao.Substring(0, nomeEstacao.Length - 3));
        }

        public DataView selectBalancoHidricoExtratoCompleto(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeEstacao)
        {
            return _graficosDAO.selectBalancoHidricoExtratoCompleto(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao.Substring(0, nomeEstacao.Length - 3));
        }

        public DataView selectBalancoHidricoArmazenamento(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeEstacao)
        {
            return _graficosDAO.selectBalancoHidricoArmazenamento(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao.Substring(0, nomeEstacao.Length - 3));
        }

        public DataView selectBalancoHidricoEntradasSaidas(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento, string nomeEstacao)
        {
            return _graficosDAO.selectBalancoHidricoEntradasSaidas(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao.Substring(0,nomeEstacao.Length - 3));
        }

        // RELATORIO

        public DataTable selectIVSRelatorio(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento)
        {
            // The report methods return a DataTable instead of the DataView used by the chart
            // methods, and pass their arguments through unchanged.
            return _graficosDAO.selectIVSRelatorio(geocodigoLocal, nomeLocal, escalaAgrupamento);
        }

        public DataTable selectEvolucaoManejoRelatorio(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento)
        {
            return _graficosDAO.selectEvolucaoManejoRelatorio(geocodigoLocal, nomeLocal, escalaAgrupamento);
        }

        public DataTable selectEvolucaoManejoPecuariaRelatorio(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento)
        {
            return _graficosDAO.selectEvolucaoManejoPecuariaRelatorio(geocodigoLocal, nomeLocal, escalaAgrupamento);
        }

        public DataTable selectPecuariaRelatorio(int? geocodigoLocal, string nomeLocal, Util.EscalaLocal escalaAgrupamento)
        {
            return _graficosDAO.selectPecuariaRelatorio(geocodigoLocal, nomeLocal, escalaAgrupamento);
        }

        /// <summary>
        /// The culture id and type arrays are handed over as given, with no length or null checks
        /// here.
        /// </summary>
        public DataTable selectAgriculturaRelatorio(int? geocodigoLocal, string nomeLocal, Guid?[] arrIdCultura, Util.TipoCultura[] arrTipoCultura, Util.EscalaLocal escalaAgrupamento)
        {
            return _graficosDAO.selectAgriculturaRelatorio(geocodigoLocal, nomeLocal, arrIdCultura, arrTipoCultura, escalaAgrupamento);
        }


        /// <summary>
        /// Only the station ids select the climate report; unlike the other methods, it takes no
        /// place or scale argument.
        /// </summary>
        public DataTable selectClimaRelatorio(Guid?[] arrIdEstacao)
        {
            return _graficosDAO.selectClimaRelatorio(arrIdEstacao);
        }
    }
}
