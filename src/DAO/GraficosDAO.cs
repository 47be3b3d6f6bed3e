/*
 * Supplies chart and report data for one place and, where given, one crop or one station. Yearly
 * series come from Consulta.anual, which sums the place's municípios per year, so a place at any
 * scale gives one row per year. Monthly station series read clima through estacao and local,
 * filtered by station name and place. Several DataView methods wrap the table of a Relatorio
 * method.
 */
using PERSISTENCIA;
using System;
using System.Data;
using System.Linq;
using static Utilitarios.Util;

namespace DAO;

public class GraficosDAO
{
    Persistencia _persistencia;

    public GraficosDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    /// <summary>
    /// Uses the same Persistencia through LocalDAO. Returns null when no place has the code.
    /// </summary>
    public String selectNomeLocal(int geocodigoLocal, EscalaLocal escalaAgrupamento)
        => new LocalDAO(ref _persistencia).selectNomeLocal(geocodigoLocal, escalaAgrupamento);

    /// <summary>
    /// Returns one row per year, sorted by year. A crop name can only be used with
    /// producao_agricultura, because only that table is joined to alias c.
    /// </summary>
    DataTable selectAnual(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeCulturaAgricola, String tabela,
        params String[] colunas)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar(Consulta.anual("t.ano", tabela, colunas, consulta.local(geocodigoLocal, nomeLocal, escalaAgrupamento)
            + culturaPorNome(consulta, nomeCulturaAgricola)) + " ORDER BY 1");
    }

    /// <summary>
    /// A null or empty name adds no crop test.
    /// </summary>
    static String culturaPorNome(Consulta consulta, String nomeCulturaAgricola)
        => String.IsNullOrEmpty(nomeCulturaAgricola) ? "" : " AND c.nome = " + consulta.parametro(nomeCulturaAgricola);

    /// <summary>
    /// The yearly deforested and anthropized areas beside another table's figures, years of either side.
    /// </summary>
    DataTable selectManejoCom(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String tabela, String[] colunas,
        String nomeCulturaAgricola)
    {
        var consulta = new Consulta(_persistencia);
        // Both subqueries embed this same text, so they share its placeholders and bound values.
        String local = consulta.local(geocodigoLocal, nomeLocal, escalaAgrupamento);
        // The FULL JOIN keeps years found on only one side, and COALESCE supplies the year for
        // those rows. For example, management years 2010–2011 and production years 2011–2012 give
        // three rows, with 2010 lacking production and 2012 lacking areas.
        return consulta.executar("SELECT COALESCE(m.ano, o.ano) AS ano, m.area_desmatada, m.area_antropizada, "
            + String.Join(", ", colunas.Select(coluna => "o." + coluna)) + " FROM ("
            + Consulta.anual("t.ano", "manejo", new[] { "area_desmatada", "area_antropizada" }, local) + ") m FULL JOIN ("
            + Consulta.anual("t.ano", tabela, colunas, local + culturaPorNome(consulta, nomeCulturaAgricola)) + ") o ON m.ano = o.ano ORDER BY 1");
    }

    /// <summary>
    /// Returns the months of every station with that name in the place.
    /// </summary>
    DataView selectClimaEstacao(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeEstacao, String colunas)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar("SELECT " + colunas + " FROM clima c JOIN estacao e USING (id_estacao)"
            + " JOIN local l USING (geocodigo_municipio) WHERE e.nome = " + consulta.parametro(nomeEstacao) + " AND "
            + consulta.local(geocodigoLocal, nomeLocal, escalaAgrupamento) + " ORDER BY c.mes").DefaultView;
    }

    /// <summary>
    /// The same rows as selectEvolucaoManejoRelatorio, as a view.
    /// </summary>
    public DataView selectEvolucaoManejo(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento)
        => selectEvolucaoManejoRelatorio(geocodigoLocal, nomeLocal, escalaAgrupamento).DefaultView;

    /// <summary>
    /// The same rows as selectEvolucaoManejoPecuariaRelatorio, as a view.
    /// </summary>
    public DataView selectEvolucaoManejoPecuaria(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento)
        => selectEvolucaoManejoPecuariaRelatorio(geocodigoLocal, nomeLocal, escalaAgrupamento).DefaultView;

    /// <summary>
    /// Planted area beside the management areas, optionally for one crop by name.
    /// </summary>
    public DataView selectEvolucaoManejoAgricultura(int? geocodigoLocal, String nomeLocal, String culturaAgricola, EscalaLocal escalaAgrupamento)
        => selectManejoCom(geocodigoLocal, nomeLocal, escalaAgrupamento, "producao_agricultura", new[] { "area_plantada" }, culturaAgricola).DefaultView;

    /// <summary>
    /// The three areas are summed per year over the place's municípios.
    /// </summary>
    public DataView selectEvolucaoAgriculturaArea(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeCulturaAgricola)
        => selectAnual(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeCulturaAgricola, "producao_agricultura", "area_plantada", "area_colhida", "area_perdida").DefaultView;

    public DataView selectEvolucaoAgriculturaProducao(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeCulturaAgricola)
        => selectAnual(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeCulturaAgricola, "producao_agricultura", "producao").DefaultView;

    public DataView selectEvolucaoAgriculturaValorProducao(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeCulturaAgricola)
        => selectAnual(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeCulturaAgricola, "producao_agricultura", "valor_producao").DefaultView;

    public String selectTipoSolo(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeEstacao)
    {
        var consulta = new Consulta(_persistencia);
        // Returns null when no station matches or its soil type is not a string.
        return consulta.executar("SELECT e.tipo_solo FROM estacao e JOIN local l USING (geocodigo_municipio) WHERE e.nome = "
            + consulta.parametro(nomeEstacao) + " AND " + consulta.local(geocodigoLocal, nomeLocal, escalaAgrupamento) + " LIMIT 1")
            .Rows.Cast<DataRow>().FirstOrDefault()?[0] as String;
    }

    public DataView selectFatoresMeteorologicos(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeEstacao)
        => selectClimaEstacao(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao, "c.mes, c.temperatura, c.precipitacao");

    /// <summary>
    /// The deficit is negated so it plots below zero, opposite the surplus.
    /// </summary>
    public DataView selectBalancoHidricoExtratoSimples(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeEstacao)
        => selectClimaEstacao(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao, "c.mes, -c.def AS def, c.exc");

    /// <summary>
    /// Splits alt by sign. For example, alt -12 gives retirada -12 and reposicao 0.
    /// </summary>
    public DataView selectBalancoHidricoExtratoCompleto(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeEstacao)
        => selectClimaEstacao(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao, "c.mes, -c.def AS def, c.exc,"
        + " CASE WHEN c.alt < 0 THEN c.alt ELSE 0 END AS retirada, CASE WHEN c.alt > 0 THEN c.alt ELSE 0 END AS reposicao");

    public DataView selectBalancoHidricoArmazenamento(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeEstacao)
        => selectClimaEstacao(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao, "c.mes, c.arm");

    public DataView selectBalancoHidricoEntradasSaidas(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento, String nomeEstacao)
        => selectClimaEstacao(geocodigoLocal, nomeLocal, escalaAgrupamento, nomeEstacao, "c.mes, c.precipitacao, c.etp, c.etr");

    /// <summary>
    /// All four columns start with "ivs", so anual averages them instead of summing.
    /// </summary>
    public DataTable selectIVSRelatorio(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento)
        => selectAnual(geocodigoLocal, nomeLocal, escalaAgrupamento, null, "indice_vulnerabilidade_social", "ivs", "ivs_trabalho_renda", "ivs_capital_humano", "ivs_infraestrutura_urbana");

    public DataTable selectEvolucaoManejoRelatorio(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento)
        => selectAnual(geocodigoLocal, nomeLocal, escalaAgrupamento, null, "manejo", "area_desmatada", "area_antropizada", "area_floresta", "area_hidrografia");

    /// <summary>
    /// Production is summed and stocking rate is averaged per year, beside the management areas.
    /// </summary>
    public DataTable selectEvolucaoManejoPecuariaRelatorio(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento)
        => selectManejoCom(geocodigoLocal, nomeLocal, escalaAgrupamento, "producao_pecuaria", new[] { "producao", "taxa_lotacao" }, null);

    public DataTable selectPecuariaRelatorio(int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento)
        => selectAnual(geocodigoLocal, nomeLocal, escalaAgrupamento, null, "producao_pecuaria", "producao", "taxa_lotacao");

    public DataTable selectAgriculturaRelatorio(int? geocodigoLocal, String nomeLocal, Guid?[] arrIdCultura, TipoCultura[] arrTipoCultura,
        EscalaLocal escalaAgrupamento)
    {
        var consulta = new Consulta(_persistencia);
        // One row per year and crop name, sorted that way. Empty crop arrays add "true".
        return consulta.executar(Consulta.anual("t.ano, c.nome AS nome_cultura", "producao_agricultura",
            new[] { "producao", "valor_producao", "area_plantada", "area_colhida", "area_perdida" },
            consulta.local(geocodigoLocal, nomeLocal, escalaAgrupamento) + " AND " + consulta.culturas(arrIdCultura, arrTipoCultura)) + " ORDER BY 1, 2");
    }

    public DataTable selectClimaRelatorio(Guid?[] arrIdEstacao)
    {
        var consulta = new Consulta(_persistencia);
        // A null or empty id list returns every station, sorted by station name and then month.
        return consulta.executar("SELECT e.nome AS nome_estacao, " + Consulta.colunasClima + " FROM clima JOIN estacao e USING (id_estacao)"
            + (arrIdEstacao == null || arrIdEstacao.Length == 0 ? "" : " WHERE id_estacao = ANY(" + consulta.parametro(arrIdEstacao) + ")")
            + " ORDER BY 1, mes");
    }
}
