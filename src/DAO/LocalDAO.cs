/*
 * Finds places at a grouping scale. The large selectLocal lists each place within an optional
 * region and keeps only those whose figures pass every non-blank filter. The filters cover total
 * area, crop entries, livestock, land management, monthly climate and IVS. Each filter is a
 * subquery from Consulta.filtro appended to a HAVING clause. All pieces share one Consulta, so
 * their placeholders are numbered in build order. The smaller methods list places by codes or
 * names, read one place's name, and list every place of a scale.
 */
using PERSISTENCIA;
using System;
using System.Data;
using System.Linq;
using static Utilitarios.Util;

namespace DAO;

public class LocalDAO
{
    Persistencia _persistencia;

    public LocalDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    public DataTable selectLocal(int? GeocodigoMunicipio, int? GeocodigoMicrorregiao, int? GeocodigoMesorregiao, int? GeocodigoEstado,
        String NomeRegiao, EscalaLocal escalaConsulta, EscalaLocal escalaAgrupamento, String filtroArea, int tempoProducaoInicio,
        int tempoProducaoFim, int tempoManejoInicio, int tempoManejoFim, int tempoIVSInicio, int tempoIVSFim, int tempoClimaInicio, int tempoClimaFim,
        Guid?[] idCultura, TipoCultura[] tipoCultura, Amostragem[] amostragemProducao, String[] filtroProducao, Amostragem[] amostragemValorProducao,
        String[] filtroValorProducao, String[] filtroAreaPlantada, String[] filtroAreaColhida, Amostragem[] amostragemAreaPerdida,
        String[] filtroAreaPerdida, Amostragem amostragemPecuariaProducao, String filtroPecuariaProducao, Amostragem amostragemPecuariaTaxaLotacao,
        String filtroPecuariaTaxaLotacao, Amostragem amostragemPecuariaIncrementoProducao, String filtroPecuariaIncrementoProducao,
        Amostragem amostragemIncrementoAreaDesmatada, Amostragem amostragemIncrementoAreaFloresta, String filtroIncrementoAreaDesmatada,
        String filtroIncrementoAreaFloresta, String filtroAreaDesmatada, String filtroAreaAntropizada, String filtroAreaFloresta,
        String filtroAreaHidrografia, Amostragem amostragemClimaTemp, String filtroClimaTemp, Amostragem amostragemClimaPrec, String filtroClimaPrec,
        Amostragem amostragemClimaEtp, String filtroClimaEtp, Amostragem amostragemClimaArm, String filtroClimaArm, Amostragem amostragemClimaAlt,
        String filtroClimaAlt, Amostragem amostragemClimaEtr, String filtroClimaEtr, Amostragem amostragemClimaDef, String filtroClimaDef,
        Amostragem amostragemClimaExc, String filtroClimaExc, Amostragem amostragemIVSGeral, String filtroIVSGeral,
        Amostragem amostragemIVSTrabalhoRenda, String filtroIVSTrabalhoRenda, Amostragem amostragemIVSCapitalHumano, String filtroIVSCapitalHumano,
        Amostragem amostragemIVSInfraestruturaUrbana, String filtroIVSInfraestruturaUrbana, Amostragem[] amostragemIncrementoProducaoAgricola,
        String[] filtroIncrementoProducaoAgricola, Amostragem[] amostragemIncrementoValorProducaoAgricola,
        String[] filtroIncrementoValorProducaoAgricola, Amostragem[] amostragemIncrementoAreaPlantada, String[] filtroIncrementoAreaPlantada,
        Amostragem[] amostragemIncrementoAreaColhida, String[] filtroIncrementoAreaColhida, Amostragem[] amostragemIncrementoAreaPerdida,
        String[] filtroIncrementoAreaPerdida)
    {
        var consulta = new Consulta(_persistencia);
        // Ties the inner rows (alias l) to the outer grouped place (alias lugar), so every series
        // covers only the municípios of the place being tested.
        String mesmoLugar = "l." + Consulta.geocodigo(escalaAgrupamento) + " = lugar." + Consulta.geocodigo(escalaAgrupamento);
        // For one table and its year range, returns a builder of a filter over that table's yearly
        // series for the place.
        Func<String, int, int, Func<String, String, Amostragem?, Boolean, String>> anual = (tabela, inicio, fim) =>
            (coluna, filtro, amostragem, incremento) => consulta.filtro(filtro,
                Consulta.anual("t.ano AS periodo", tabela, new[] { coluna }, mesmoLugar), coluna, amostragem, incremento, inicio, fim);
        // Livestock filters use the production period.
        var pecuaria = anual("producao_pecuaria", tempoProducaoInicio, tempoProducaoFim);
        var manejo = anual("manejo", tempoManejoInicio, tempoManejoFim);
        var ivs = anual("indice_vulnerabilidade_social", tempoIVSInicio, tempoIVSFim);
        // The monthly series averages the stations that lie in any município of the place.
        Func<String, String, Amostragem, String> clima = (coluna, filtro, amostragem) => consulta.filtro(filtro,
            Consulta.mensal(coluna, "e.geocodigo_municipio IN (SELECT geocodigo_municipio FROM local l WHERE " + mesmoLugar + ")"),
            coluna, amostragem, false, tempoClimaInicio, tempoClimaFim);

        // Indexed by the numeric value of escalaConsulta. Positions 0 to 4 hold the municipio,
        // microrregiao, mesorregiao and estado codes, then the region name. A null entry selects
        // every place.
        object valorRegiao = new object[] { GeocodigoMunicipio, GeocodigoMicrorregiao, GeocodigoMesorregiao, GeocodigoEstado, NomeRegiao }[(int)escalaConsulta];
        // A region is matched by name and other scales by code. GROUP BY gives one row per place.
        // HAVING true lets each filter append " AND ...". The area filter is a one-period series
        // at 0 holding the summed area, so "> 1000" keeps places whose municípios total more than
        // 1000.
        String sql = "SELECT lugar." + Consulta.geocodigo(escalaAgrupamento) + " AS geocodigo, lugar." + Consulta.nome(escalaAgrupamento)
            + " AS nome FROM local lugar WHERE " + (valorRegiao == null ? "true" : "lugar."
                + (escalaConsulta == EscalaLocal.Regiao ? Consulta.nome(escalaConsulta) : Consulta.geocodigo(escalaConsulta))
                + " = " + consulta.parametro(valorRegiao))
            + " GROUP BY 1, 2 HAVING true"
            + consulta.filtro(filtroArea, "SELECT 0 AS periodo, SUM(l.area) AS area FROM local l WHERE " + mesmoLugar, "area", null, false, 0, 0);

        // Crop entry i takes the i-th filter of a figure; an entry of a type sums its crops.
        Func<String, Amostragem[], String[], Boolean, String> agricultura = (coluna, amostragens, filtros, incremento) => String.Concat(
            Enumerable.Range(0, Math.Max(idCultura?.Length ?? 0, tipoCultura?.Length ?? 0)).Select(i => consulta.filtro(Consulta.item(filtros, i),
                Consulta.anual("t.ano AS periodo", "producao_agricultura", new[] { coluna },
                    mesmoLugar + " AND " + consulta.cultura(Consulta.item(idCultura, i), Consulta.item(tipoCultura, i))),
                coluna, amostragens == null ? null : Consulta.item(amostragens, i), incremento, tempoProducaoInicio, tempoProducaoFim)));

        // Blank filters add nothing. Planted and harvested area filters pass no amostragens, so
        // they compare the value at the period's end. The true flag compares changes from year to
        // year instead of the figures themselves.
        sql += agricultura("producao", amostragemProducao, filtroProducao, false)
            + agricultura("valor_producao", amostragemValorProducao, filtroValorProducao, false)
            + agricultura("area_plantada", null, filtroAreaPlantada, false) + agricultura("area_colhida", null, filtroAreaColhida, false)
            + agricultura("area_perdida", amostragemAreaPerdida, filtroAreaPerdida, false)
            + agricultura("producao", amostragemIncrementoProducaoAgricola, filtroIncrementoProducaoAgricola, true)
            + agricultura("valor_producao", amostragemIncrementoValorProducaoAgricola, filtroIncrementoValorProducaoAgricola, true)
            + agricultura("area_plantada", amostragemIncrementoAreaPlantada, filtroIncrementoAreaPlantada, true)
            + agricultura("area_colhida", amostragemIncrementoAreaColhida, filtroIncrementoAreaColhida, true)
            + agricultura("area_perdida", amostragemIncrementoAreaPerdida, filtroIncrementoAreaPerdida, true)
            + pecuaria("producao", filtroPecuariaProducao, amostragemPecuariaProducao, false)
            + pecuaria("taxa_lotacao", filtroPecuariaTaxaLotacao, amostragemPecuariaTaxaLotacao, false)
            + pecuaria("producao", filtroPecuariaIncrementoProducao, amostragemPecuariaIncrementoProducao, true)
            + manejo("area_desmatada", filtroIncrementoAreaDesmatada, amostragemIncrementoAreaDesmatada, true)
            + manejo("area_floresta", filtroIncrementoAreaFloresta, amostragemIncrementoAreaFloresta, true)
            + manejo("area_desmatada", filtroAreaDesmatada, null, false) + manejo("area_antropizada", filtroAreaAntropizada, null, false)
            + manejo("area_floresta", filtroAreaFloresta, null, false) + manejo("area_hidrografia", filtroAreaHidrografia, null, false)
            + clima("temperatura", filtroClimaTemp, amostragemClimaTemp) + clima("precipitacao", filtroClimaPrec, amostragemClimaPrec)
            + clima("etp", filtroClimaEtp, amostragemClimaEtp) + clima("arm", filtroClimaArm, amostragemClimaArm)
            + clima("alt", filtroClimaAlt, amostragemClimaAlt) + clima("etr", filtroClimaEtr, amostragemClimaEtr)
            + clima("def", filtroClimaDef, amostragemClimaDef) + clima("exc", filtroClimaExc, amostragemClimaExc)
            + ivs("ivs", filtroIVSGeral, amostragemIVSGeral, false) + ivs("ivs_trabalho_renda", filtroIVSTrabalhoRenda, amostragemIVSTrabalhoRenda, false)
            + ivs("ivs_capital_humano", filtroIVSCapitalHumano, amostragemIVSCapitalHumano, false)
            + ivs("ivs_infraestrutura_urbana", filtroIVSInfraestruturaUrbana, amostragemIVSInfraestruturaUrbana, false);
        // Sorted by place name.
        return consulta.executar(sql + " ORDER BY 2");
    }

    /// <summary>
    /// DISTINCT merges the rows that share the same place at a coarser scale. With null arrays,
    /// every place is returned.
    /// </summary>
    public DataTable selectLocal(int?[] geocodigoLocal, String[] nomeLocal, EscalaLocal escala)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar("SELECT DISTINCT " + Consulta.colunasLocal(escala) + " FROM local l WHERE "
            + consulta.locais(geocodigoLocal, nomeLocal, escala) + " ORDER BY 2");
    }

    /// <summary>
    /// Returns null when no place has the code.
    /// </summary>
    public String selectNomeLocal(int? geocodigoLocal, EscalaLocal escalaAgrupamento)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar("SELECT " + Consulta.nome(escalaAgrupamento) + " FROM local WHERE " + Consulta.geocodigo(escalaAgrupamento)
            + " = " + consulta.parametro(geocodigoLocal) + " LIMIT 1").Rows.Cast<DataRow>().FirstOrDefault()?[0] as String;
    }

    /// <summary>
    /// Every place of each scale comes from the list methods below, each calling selectLocal with
    /// no codes or names.
    /// </summary>
    public DataTable listaMunicipios()
        => selectLocal(null, null, EscalaLocal.Municipio);

    public DataTable listaMicrorregioes()
        => selectLocal(null, null, EscalaLocal.Microrregiao);

    public DataTable listaMesorregioes()
        => selectLocal(null, null, EscalaLocal.Mesorregiao);

    public DataTable listaEstados()
        => selectLocal(null, null, EscalaLocal.Estado);

    public DataTable listaRegioes()
        => selectLocal(null, null, EscalaLocal.Regiao);
}
