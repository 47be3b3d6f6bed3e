/*
 * Front for place queries: a wide filtered search, a lookup by geocodes and names, a single name
 * lookup, and lists of municipalities, microregions, mesoregions, states and regions. Each method
 * calls its LocalDAO counterpart once and returns that result without changes. All filtering,
 * sorting and null handling therefore live in the DAO. The class extends LocalVO, so its instances
 * also carry that type's members.
 */
using DAO;
using System;
using System.Data;
using Utilitarios;
using VO;

namespace BO
{
    public class LocalBO : LocalVO
    {
        /// <summary>
        /// Set only by the constructor, and every method of this instance goes through it.
        /// </summary>
        private LocalDAO _localDAO;
        public LocalBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            // The persistence variable goes to the DAO by reference, so this BO and any others
            // built from the same variable hand their DAOs the same object.
            _localDAO = new LocalDAO(ref persistencia);
        }

        /// <summary>
        /// The arguments fall into groups: a start and end year for each data theme (production,
        /// management, index, climate), then for most measures a sampling mode paired with a filter
        /// string. The array-typed sampling and filter arguments sit beside idCultura and
        /// tipoCultura. Nothing here checks that their lengths agree or that any array is non-null.
        /// </summary>
        public DataTable selectLocal(int? GeocodigoMunicipio, int? GeocodigoMicrorregiao, int? GeocodigoMesorregiao,
             int? GeocodigoEstado, String NomeRegiao, Util.EscalaLocal escalaConsulta, Util.EscalaLocal escalaAgrupamento, String filtroArea,
             int tempoProducaoInicio, int tempoProducaoFim,
            int tempoManejoInicio, int tempoManejoFim,
             int tempoIVSInicio, int tempoIVSFim,
             int tempoClimaInicio, int tempoClimaFim,
            Guid?[] idCultura, Util.TipoCultura[] tipoCultura, Util.Amostragem[] amostragemProducao, String[] filtroProducao,
            Util.Amostragem[] amostragemValorProducao, String[] filtroValorProducao, String[] filtroAreaPlantada, String[] filtroAreaColhida,
            Util.Amostragem[] amostragemAreaPerdida, String[] filtroAreaPerdida,
            Util.Amostragem amostragemPecuariaProducao, String filtroPecuariaProducao,
            Util.Amostragem amostragemPecuariaIncrementoProducao, String filtroPecuariaIncrementoProducao,
            Util.Amostragem amostragemPecuariaTaxaLotacao, String filtroPecuariaTaxaLotacao,
            Util.Amostragem amostragemIncrementoAreaDesmatada, Util.Amostragem amostragemIncrementoAreaFloresta,
            String filtroIncrementoAreaDesmatada, String filtroIncrementoAreaFloresta,
            String filtroAreaDesmatada, String filtroAreaAntropizada, String filtroAreaFloresta, String filtroAreaHidrografia,
            Util.Amostragem amostragemClimaTemp, String filtroClimaTemp,
            Util.Amostragem amostragemClimaPrec, String filtroClimaPrec, Util.Amostragem amostragemClimaEtp, String filtroClimaEtp,
            Util.Amostragem amostragemClimaArm, String filtroClimaArm, Util.Amostragem amostragemClimaAlt, String filtroClimaAlt,
            Util.Amostragem amostragemClimaEtr, String filtroClimaEtr, Util.Amostragem amostragemClimaDef, String filtroClimaDef,
            Util.Amostragem amostragemClimaExc, String filtroClimaExc, Util.Amostragem amostragemIVSGeral, String filtroIVSGeral,
            Util.Amostragem amostragemIVSTrabalhoRenda, String filtroIVSTrabalhoRenda, Util.Amostragem amostragemIVSCapitalHumano, String filtroIVSCapitalHumano,
            Util.Amostragem amostragemIVSInfraestruturaUrbana, String filtroIVSInfraestruturaUrbana,Util.Amostragem[] amostragemIncrementoProducaoAgricola, String[] filtroIncrementoProducaoAgricola,
            Util.Amostragem[] amostragemIncrementoValorProducaoAgricola, String[] filtroIncrementoValorProducaoAgricola,
            Util.Amostragem[] amostragemIncrementoAreaPlantada, String[] filtroIncrementoAreaPlantada,
            Util.Amostragem[] amostragemIncrementoAreaColhida, String[] filtroIncrementoAreaColhida,
            Util.Amostragem[] amostragemIncrementoAreaPerdida, String[] filtroIncrementoAreaPerdida)
        {
            // Dozens of arguments are forwarded by position. Adding, removing or reordering one
            // here needs the matching change in LocalDAO.selectLocal. Because many neighbouring
            // parameters share the String or Util.Amostragem type, a shifted value still compiles
            // and silently reaches the wrong parameter.
            return _localDAO.selectLocal(GeocodigoMunicipio, GeocodigoMicrorregiao, GeocodigoMesorregiao, GeocodigoEstado, NomeRegiao,
                escalaConsulta, escalaAgrupamento, filtroArea, tempoProducaoInicio, tempoProducaoFim,
            tempoManejoInicio, tempoManejoFim, tempoIVSInicio, tempoIVSFim, tempoClimaInicio, tempoClimaFim,
            idCultura, tipoCultura, amostragemProducao, filtroProducao, amostragemValorProducao, filtroValorProducao, filtroAreaPlantada, filtroAreaColhida,
            amostragemAreaPerdida, filtroAreaPerdida,
            amostragemPecuariaProducao, filtroPecuariaProducao, amostragemPecuariaTaxaLotacao, filtroPecuariaTaxaLotacao,
            amostragemPecuariaIncrementoProducao, filtroPecuariaIncrementoProducao,
            amostragemIncrementoAreaDesmatada, amostragemIncrementoAreaFloresta, filtroIncrementoAreaDesmatada, filtroIncrementoAreaFloresta,
            filtroAreaDesmatada, filtroAreaAntropizada, filtroAreaFloresta, filtroAreaHidrografia,
            amostragemClimaTemp, filtroClimaTemp, amostragemClimaPrec, filtroClimaPrec, amostragemClimaEtp, filtroClimaEtp,
            amostragemClimaArm, filtroClimaArm, amostragemClimaAlt, filtroClimaAlt,
            amostragemClimaEtr, filtroClimaEtr, amostragemClimaDef, filtroClimaDef, amostragemClimaExc, filtroClimaExc,
            amostragemIVSGeral, filtroIVSGeral, amostragemIVSTrabalhoRenda, filtroIVSTrabalhoRenda,
            amostragemIVSCapitalHumano, filtroIVSCapitalHumano, amostragemIVSInfraestruturaUrbana, filtroIVSInfraestruturaUrbana,
            amostragemIncrementoProducaoAgricola, filtroIncrementoProducaoAgricola,
            amostragemIncrementoValorProducaoAgricola, filtroIncrementoValorProducaoAgricola,
            amostragemIncrementoAreaPlantada, filtroIncrementoAreaPlantada,
            amostragemIncrementoAreaColhida, filtroIncrementoAreaColhida,
            amostragemIncrementoAreaPerdida, filtroIncrementoAreaPerdida);
        }

        /// <summary>
        /// Takes nullable geocodes alongside names, so a null geocode entry is handed to the DAO as
        /// is.
        /// </summary>
        public DataTable selectLocal(int?[] geocodigoLocal, String[] nomeLocal, Util.EscalaLocal escala)
        {
            return _localDAO.selectLocal(geocodigoLocal, nomeLocal, escala);
        }

        /// <summary>
        /// Returns the bare place name. GraficosBO.selectNomeLocal instead builds a caption
        /// labelled with the scale, through its own DAO.
        /// </summary>
        public String selectNomeLocal(int? geocodigoLocal, Util.EscalaLocal escalaAgrupamento)
        {
            return _localDAO.selectNomeLocal(geocodigoLocal, escalaAgrupamento);
        }

        /// <summary>
        /// The five list methods take no arguments, and each returns whatever its matching DAO list
        /// method returns.
        /// </summary>
        public DataTable listaMunicipios()
        {
            return _localDAO.listaMunicipios();
        }

        public DataTable listaMicrorregioes()
        {
            return _localDAO.listaMicrorregioes();
        }

        public DataTable listaMesorregioes()
        {
            return _localDAO.listaMesorregioes();
        }

        public DataTable listaEstados()
        {
            return _localDAO.listaEstados();
        }

        public DataTable listaRegioes()
        {
            return _localDAO.listaRegioes();
        }
    }
}
