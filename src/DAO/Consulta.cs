/*
 * Builds SQL text for the DAOs and gathers the values it binds, using one Consulta per query. Each
 * parametro call stores a value and returns its numbered placeholder. Condition builders return
 * "true" when they have nothing to test, so callers can always join pieces with AND. Static
 * helpers derive column names from an EscalaLocal. Every piece of a query must come from the same
 * instance that runs executar, because only that instance holds the values behind its
 * placeholders.
 */
using PERSISTENCIA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using static Utilitarios.Util;

namespace DAO;

/// <summary>
/// One query and its values; builds the pieces that the DAOs share. Aliases: l local, c crop or clima, t figures.
/// </summary>
class Consulta
{
    /// <summary>
    /// Accepts a comparison operator and a signed number with a dot as the decimal mark: " &gt;=
    /// 12.5 " gives "&gt;=" and "12.5". A comma decimal does not match.
    /// </summary>
    static readonly Regex _filtro = new Regex(@"^\s*(<=|>=|<>|=|<|>)\s*(-?\d+(?:\.\d+)?)\s*$");
    /// <summary>
    /// Indexed by the numeric value of an Amostragem, 0 to 3.
    /// </summary>
    static readonly String[] _amostragem = { "AVG", "SUM", "MIN", "MAX" };
    public const String colunasClima = "mes, temperatura, precipitacao, etp, arm, etr, alt, def, exc";

    readonly Persistencia _persistencia;
    /// <summary>
    /// Placeholder $n refers to element n-1 of this list.
    /// </summary>
    readonly List<object> _valores = new List<object>();

    public Consulta(Persistencia persistencia)
        => _persistencia = persistencia;

    /// <summary>
    /// Returns the 1-based position of the new value, so the third call gives "$3". Passing the
    /// same value twice creates two placeholders.
    /// </summary>
    public String parametro(object valor)
    {
        _valores.Add(valor);
        return "$" + _valores.Count;
    }

    /// <summary>
    /// Binds every value collected so far, in placeholder order.
    /// </summary>
    public DataTable executar(String sql)
        => _persistencia.consultar(sql, _valores.ToArray());

    /// <summary>
    /// For example, EscalaLocal.Estado gives "geocodigo_estado".
    /// </summary>
    public static String geocodigo(EscalaLocal escala)
        => "geocodigo_" + escala.ToString().ToLower();

    public static String nome(EscalaLocal escala)
        => "nome_" + escala.ToString().ToLower();

    /// <summary>
    /// Aliases the scale's columns as geocodigo and nome, so callers read the same column names at
    /// every scale.
    /// </summary>
    public static String colunasLocal(EscalaLocal escala)
        => "l." + geocodigo(escala) + " AS geocodigo, l." + nome(escala) + " AS nome";

    /// <summary>
    /// Returns default when the array is null or has no element i, so parallel arrays of different
    /// lengths can be read side by side.
    /// </summary>
    public static T item<T>(T[] valores, int i)
        => valores != null && i < valores.Length ? valores[i] : default;

    /// <summary>
    /// A null code and an empty name both add nothing. When both are given, both must match.
    /// </summary>
    public String local(int? geocodigoLocal, String nomeLocal, EscalaLocal escala)
        => "true" + (geocodigoLocal == null ? "" : " AND l." + geocodigo(escala) + " = " + parametro(geocodigoLocal))
        + (String.IsNullOrEmpty(nomeLocal) ? "" : " AND l." + nome(escala) + " = " + parametro(nomeLocal));

    /// <summary>
    /// If both arrays are null or empty, the result is "true". Otherwise a place matches if its
    /// code is in the first list or its name is in the second. Both arrays are always bound, even
    /// when one of them is empty.
    /// </summary>
    public String locais(Array arrGeocodigoLocal, String[] arrNomeLocal, EscalaLocal escala)
        => (arrGeocodigoLocal?.Length ?? 0) + (arrNomeLocal?.Length ?? 0) == 0 ? "true" : "(l." + geocodigo(escala) + " = ANY("
        + parametro(arrGeocodigoLocal) + ") OR l." + nome(escala) + " = ANY(" + parametro(arrNomeLocal) + "))";

    /// <summary>
    /// A null id falls back to the type test. When an entry has neither an id nor a type, it tests
    /// the type whose value is 0.
    /// </summary>
    public String cultura(Guid? idCultura, TipoCultura tipoCultura)
        => idCultura != null ? "c.id_cultura = " + parametro(idCultura.Value) : "c.tipo_cultura = " + parametro((int)tipoCultura);

    public String culturas(Guid?[] arrIdCultura, TipoCultura[] arrTipoCultura)
    {
        // Entry i pairs id i with type i. For example, ids [g, null] and no types give
        // "(c.id_cultura = $1 OR c.tipo_cultura = $2)" with $2 bound to 0.
        int entradas = Math.Max(arrIdCultura?.Length ?? 0, arrTipoCultura?.Length ?? 0);
        return entradas == 0 ? "true" : "(" + String.Join(" OR ",
            Enumerable.Range(0, entradas).Select(i => cultura(item(arrIdCultura, i), item(arrTipoCultura, i)))) + ")";
    }

    // The yearly values of a place sum its municípios, but average the IVS figures and the stocking rate.
    public static String anual(String grupo, String tabela, String[] colunas, String condicao)
        => "SELECT " + grupo + ", " + String.Join(", ", colunas.Select(coluna =>
            (coluna.StartsWith("ivs") || coluna == "taxa_lotacao" ? "AVG(t." : "SUM(t.") + coluna + ") AS " + coluna))
        + " FROM " + tabela + " t JOIN local l USING (geocodigo_municipio)"
        + (tabela == "producao_agricultura" ? " JOIN cultura_agricola c USING (id_cultura)" : "")
        + " WHERE " + condicao + " GROUP BY " + String.Join(", ", Enumerable.Range(1, grupo.Split(',').Length));

    // By crop where culturas (their condition) is given; sumarizarPorLocal averages the years.
    public String grade(String tabela, String[] colunas, Array arrGeocodigoLocal, String[] arrNomeLocal, EscalaLocal escala,
        int inicio, int fim, String culturas, Boolean sumarizarPorLocal)
    {
        // Rows are sorted by place name and, when crops are given, also by crop name.
        String ordem = "nome" + (culturas == null ? "" : ", nome_cultura");
        // anual groups by positions 1..n, where n is the number of comma-separated parts of the
        // group list. That list here has three or four expressions, so no single expression may
        // contain a comma.
        String sql = anual(colunasLocal(escala) + (culturas == null ? "" : ", c.nome AS nome_cultura") + ", t.ano", tabela, colunas,
            locais(arrGeocodigoLocal, arrNomeLocal, escala) + " AND t.ano BETWEEN " + parametro(inicio) + " AND " + parametro(fim)
            + (culturas == null ? "" : " AND " + culturas));
        // The summarized form averages each column's yearly values for each place (and crop). For
        // example, yearly sums of 10 and 20 give 15.
        return sumarizarPorLocal
            ? "SELECT geocodigo, " + ordem + ", " + String.Join(", ", colunas.Select(coluna => "AVG(" + coluna + ") AS " + coluna))
                + " FROM (" + sql + ") grade GROUP BY geocodigo, " + ordem + " ORDER BY " + ordem
            : sql + " ORDER BY " + ordem + ", ano";
    }

    /// <summary>
    /// Averages one clima column per month over every station that matches condicao. The month is
    /// named periodo, which is the name filtro expects.
    /// </summary>
    public static String mensal(String coluna, String condicao)
        => "SELECT c.mes AS periodo, AVG(c." + coluna + ") AS " + coluna + " FROM clima c JOIN estacao e USING (id_estacao) WHERE "
        + condicao + " GROUP BY 1";

    /// <summary>
    /// " AND" the test of a filtro over a series (periodo, coluna), or "" where it is blank: the series'
    /// values (or increments) within inicio..fim sampled, or, with no amostragem, its value at fim.
    /// </summary>
    public String filtro(String filtro, String serie, String coluna, Amostragem? amostragem, Boolean incremento, int inicio, int fim)
    {
        // A blank filter adds nothing, so callers can append the result unconditionally.
        if (String.IsNullOrWhiteSpace(filtro))
            return "";
        Match partes = _filtro.Match(filtro);
        if (!partes.Success)
            throw new ArgumentException("Filtro inválido: " + filtro, nameof(filtro));
        // For an increment, each value has the value of the preceding period subtracted. A year at
        // 120 after a year at 100 gives 20. The first period has no predecessor, so its value is
        // null.
        String valor = incremento ? coluna + " - SUM(" + coluna + ") OVER (ORDER BY periodo RANGE BETWEEN 1 PRECEDING AND 1 PRECEDING)" : coluna;
        // Without an amostragem, MAX over the range fim..fim reads the single value at fim. With
        // one, the chosen aggregate spans inicio..fim. The result is compared to the parsed
        // number, which is bound as its own parameter.
        return " AND (SELECT " + (amostragem == null ? "MAX" : _amostragem[(int)amostragem]) + "(valor) FROM (SELECT periodo, " + valor
            + " AS valor FROM (" + serie + ") serie) serie WHERE periodo BETWEEN " + parametro(amostragem == null ? fim : inicio)
            + " AND " + parametro(fim) + ") " + partes.Groups[1].Value + " "
            + parametro(Decimal.Parse(partes.Groups[2].Value, CultureInfo.InvariantCulture));
    }
}
