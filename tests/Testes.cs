/*
 * Integration tests that build a throwaway PostgreSQL database from the esquema.sql and dados.sql
 * scripts, call each business-object class against it and compare column values with expected
 * strings. Banco creates the database and drops it afterward. xUnit shares one Banco across all
 * tests in Testes, and its Persistencia is handed to every BO. Most checks go through confere,
 * which joins a column's values with commas. Search tests go through buscar and chamar, which call
 * the widest overload by reflection, so each test names only the arguments it cares about.
 */
using BO;
using Npgsql;
using PERSISTENCIA;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using static Utilitarios.Util.Amostragem;
using static Utilitarios.Util.EscalaLocal;
using static Utilitarios.Util.TipoCultura;

namespace Testes;

/// <summary>
/// xUnit creates one instance for the Testes class and disposes it after the class's last test, so
/// every test reads the same seeded database.
/// </summary>
public class Banco : IDisposable // a fresh database of banco/esquema.sql and dados.sql
{
    /// <summary>
    /// Server connection used to create and drop the test database; the CONEXAO environment
    /// variable overrides the local default.
    /// </summary>
    readonly String _conexao = Environment.GetEnvironmentVariable("CONEXAO") ?? "Host=localhost;Username=postgres;Password=postgres;Database=postgres";
    /// <summary>
    /// Format N gives 32 hex digits without hyphens, so the name is a valid unquoted identifier and
    /// differs on each run.
    /// </summary>
    readonly String _nome = "teste_" + Guid.NewGuid().ToString("N");
    public Persistencia persistencia;

    public Banco()
    {
        executar(_conexao, "CREATE DATABASE " + _nome);
        // Same host and credentials, pointed at the new database.
        String conexao = new NpgsqlConnectionStringBuilder(_conexao) { Database = _nome }.ConnectionString;
        // Both scripts are concatenated and sent as one command, so dados.sql runs after
        // esquema.sql; they are read from the test output directory.
        executar(conexao, File.ReadAllText(AppContext.BaseDirectory + "esquema.sql") + File.ReadAllText(AppContext.BaseDirectory + "dados.sql"));
        persistencia = new Persistencia(conexao);
    }

    /// <summary>
    /// Opens a short-lived data source for a single statement and disposes it afterward.
    /// </summary>
    static void executar(String conexao, String sql)
    {
        using (var banco = NpgsqlDataSource.Create(conexao))
            banco.CreateCommand(sql).ExecuteNonQuery();
    }

    public void Dispose()
    {
        // Issued on the server connection because a database cannot be dropped while connected to
        // it; FORCE ends connections still open to it, such as pooled ones left by Persistencia
        // queries.
        executar(_conexao, "DROP DATABASE " + _nome + " WITH (FORCE)");
    }
}

public class Testes : IClassFixture<Banco>
{
    /// <summary>
    /// Default period bounds for every search: years for production, management and IVS, and 1 to 3
    /// for climate.
    /// </summary>
    static readonly (String, object)[] _periodos = { ("tempoProducaoInicio", 2019), ("tempoProducaoFim", 2021), ("tempoManejoInicio", 2019),
        ("tempoManejoFim", 2021), ("tempoIVSInicio", 2020), ("tempoIVSFim", 2021), ("tempoClimaInicio", 1), ("tempoClimaFim", 3) };
    Persistencia _persistencia;
    GraficosBO _graficosBO;

    public Testes(Banco banco)
    {
        _persistencia = banco.persistencia;
        _graficosBO = new GraficosBO(ref _persistencia);
    }

    /// <summary>
    /// Builds fixture ids by left-padding the hex suffix to twelve digits in the last group, so
    /// id("a1") is 00000000-0000-0000-0000-0000000000a1.
    /// </summary>
    static Guid id(String fim)
        => Guid.Parse("00000000-0000-0000-0000-" + fim.PadLeft(12, '0'));

    /// <summary>
    /// Accepts a DataTable or a DataView and formats each value with at most two decimals under
    /// invariant culture, so 40.0 becomes "40". A database null formats as an empty string, which
    /// is why three nulls compare as ",,".
    /// </summary>
    static void confere(object tabela, String coluna, String esperado)
        => Assert.Equal(esperado, String.Join(",", ((tabela as DataView)?.Table ?? (DataTable)tabela).Rows.Cast<DataRow>()
            .Select(linha => String.Format(CultureInfo.InvariantCulture, "{0:0.##}", linha[coluna]))));

    // Calls the BO's longest method of that name with the arguments named; the others keep their type's default.
    static DataTable chamar(object bo, String metodo, params (String nome, object valor)[] argumentos)
    {
        // Among methods of that name, the one with the most parameters wins; on a tie, the last
        // one listed by reflection is taken.
        MethodInfo chamada = bo.GetType().GetMethods().Where(m => m.Name == metodo).OrderBy(m => m.GetParameters().Length).Last();
        // Each parameter takes the first argument of the same name. DoNotWrapExceptions lets a BO
        // exception surface as itself rather than as TargetInvocationException, which the
        // Assert.Throws in filtrosDeCadaFigura relies on.
        return (DataTable)chamada.Invoke(bo, BindingFlags.DoNotWrapExceptions, null, chamada.GetParameters().Select(parametro =>
            argumentos.Where(a => a.nome == parametro.Name).Select(a => a.valor).DefaultIfEmpty(parametro.ParameterType.IsValueType
                ? Activator.CreateInstance(parametro.ParameterType) : null).First()).ToArray(), null);
    }

    /// <summary>
    /// Test arguments are placed before _periodos and chamar takes the first match, so a test
    /// naming tempoManejoInicio 2020 overrides the default 2019.
    /// </summary>
    void buscar(String esperado, params (String, object)[] argumentos)
        => confere(chamar(new LocalBO(ref _persistencia), "selectLocal", argumentos.Concat(_periodos).ToArray()), "nome", esperado);

    [Fact]
    public void locais()
    {
        var localBO = new LocalBO(ref _persistencia);
        confere(localBO.listaMunicipios(), "nome", "Alfa,Beta,Delta,Gama");
        confere(localBO.listaEstados(), "geocodigo", "21,11");
        confere(localBO.listaRegioes(), "nome", "Nordeste,Norte");
        // A geocode list and a name list are both given, and the expected result holds two
        // microregions.
        confere(localBO.selectLocal(new int?[] { 11001 }, new[] { "Micro C" }, Microrregiao), "nome", "Micro A,Micro C");
        Assert.Equal("Estado Um", localBO.selectNomeLocal(11, Estado));
        // A geocode absent from the data yields null, not an exception.
        Assert.Null(localBO.selectNomeLocal(99, Estado));
        // GraficosBO's variant returns the name prefixed with the scale label.
        Assert.Equal("Mesorregião: Meso C", _graficosBO.selectNomeLocal(2101, Mesorregiao));
    }

    [Fact]
    public void periodos()
    {
        var tempoBO = new TempoBO(ref _persistencia);
        confere(tempoBO.selectAnoProducao(null), "ano", "2019,2020,2021");
        confere(tempoBO.selectAnoManejo(2021), "ano", "2021");
        confere(tempoBO.selectAnoIVS(null), "ano", "2020,2021");
        confere(tempoBO.selectMesClima(2), "mes", "2,3");
    }

    [Fact]
    public void culturas()
    {
        var culturaAgricolaBO = new CulturaAgricolaBO(ref _persistencia);
        confere(culturaAgricolaBO.selectCulturaAgricola(Temporaria), "nome", "Milho,Soja");
        // The id and type arrays are parallel, and the null id entry comes with a type; the
        // expected cultures match those of selectCulturaAgricola(Temporaria) above.
        confere(culturaAgricolaBO.selectCulturaAgricola(new Guid?[] { id("3"), null }, new[] { Temporaria, Temporaria }, 11, null, Estado),
            "nome", "Milho,Soja");
    }

    [Fact]
    public void estacoes()
    {
        // Two ids are requested, but only one station is expected for this state; the same table
        // carries the location name in column nome.
        var estacoes = new EstacaoBO(ref _persistencia).selectEstacao(new Guid?[] { id("a1"), id("a3") }, 11, null, Estado);
        confere(estacoes, "nome_estacao", "Estacao Alfa");
        confere(estacoes, "nome", "Estado Um");
    }

    [Fact]
    public void clima()
        => confere(new ClimaBO(ref _persistencia).selectCulturaAgricola(id("a2")), "alt", "-2,0,2");

    [Fact]
    public void producaoAgricultura()
    {
        var grade = new ProducaoAgriculturaBO(ref _persistencia).selectProducaoAgricultura(null, new[] { "Estado Um" }, Estado, 2020, 2021,
            new Guid?[] { null }, new[] { Temporaria }, false);
        // Column order is part of what is checked here.
        Assert.Equal("geocodigo,nome,nome_cultura,ano,producao,valor_producao,area_plantada,area_colhida,area_perdida",
            String.Join(",", grade.Columns.Cast<DataColumn>()));
        confere(grade, "producao", "40,60,120,180");
    }

    [Fact]
    public void producaoPecuaria()
        => confere(new ProducaoPecuariaBO(ref _persistencia).selectProducaoPecuaria(new[] { 11 }, null, Estado, 2019, 2020, false), "taxa_lotacao", "2,2");

    [Fact]
    public void manejo()
        => confere(new ManejoBO(ref _persistencia).selectManejoGrid(new[] { 2100004 }, new[] { "Gama" }, Municipio, 2020, 2021, false),
            "area_desmatada", "160,360,120,270");

    [Fact]
    public void indiceVulnerabilidadeSocial()
        => confere(new IndiceVulnerabilidadeSocialBO(ref _persistencia).selectIndiceVulnerabilidadeSocial(null, new[] { "Micro A" }, Microrregiao,
            2019, 2021, false), "ivs", "0.17,0.18");

    [Fact]
    public void sumarizarPorLocal()
    {
        // With the last argument true, the ano column is dropped and the Norte region yields a
        // single total of 280 over 2019 to 2021.
        var manejo = new ManejoBO(ref _persistencia).selectManejoGrid(null, new[] { "Norte" }, Regiao, 2019, 2021, true);
        Assert.False(manejo.Columns.Contains("ano"));
        confere(manejo, "area_desmatada", "280");
        // With no culture filter and summarizing on, four culture rows are expected in this order.
        var producao = new ProducaoAgriculturaBO(ref _persistencia).selectProducaoAgricultura(null, null, Estado, 2019, 2021, null, null, true);
        confere(producao, "nome_cultura", "Cafe,Soja,Milho,Soja");
        confere(producao, "producao", "240,80,40,120");
    }

    [Fact]
    public void buscaDeLocais()
    {
        // A blank IVS filter string is passed alongside a real area filter and must not raise.
        buscar("Beta,Gama", ("GeocodigoEstado", 11), ("escalaConsulta", Estado), ("filtroArea", ">= 200"), ("filtroIVSGeral", " "));
        // The names returned are microregions, at escalaAgrupamento's scale, within the Norte
        // region.
        buscar("Micro A,Micro B", ("NomeRegiao", "Norte"), ("escalaConsulta", Regiao), ("escalaAgrupamento", Microrregiao));
    }

    [Fact]
    public void buscaDeEstacoes()
    {
        // Temperature and precipitation filters each come with their own sampling, maximum and
        // sum, over months 1 to 3.
        confere(chamar(new EstacaoBO(ref _persistencia), "selectEstacao", ("periodoInicio", 1), ("periodoFim", 3),
            ("amostragemTemp", Maximo), ("filtroTemp", ">= 25"), ("amostragemPrec", Soma), ("filtroPrec", "< 1500")), "nome_estacao", "Estacao Gama");
    }

    [Fact]
    public void filtrosDeCadaFigura()
    {
        buscar("Beta,Delta,Gama", ("amostragemPecuariaProducao", Soma), ("filtroPecuariaProducao", "> 10000"));
        buscar("Beta", ("filtroPecuariaTaxaLotacao", "= 2"));
        buscar("Beta,Delta,Gama", ("tempoManejoInicio", 2020), ("tempoManejoFim", 2020), ("filtroIncrementoAreaDesmatada", ">= 60"));
        buscar("Alfa,Beta,Gama", ("filtroAreaFloresta", "< 35"));
        // Production sampling and filter arrays run parallel to idCultura, with one entry per
        // culture.
        buscar("Delta,Gama", ("idCultura", new Guid?[] { id("1") }), ("amostragemProducao", new[] { Soma }), ("filtroProducao", new[] { ">= 180" }));
        // Pairs a null id with a crop type, as the culturas test does.
        buscar("Alfa,Delta,Gama", ("idCultura", new Guid?[] { null }), ("tipoCultura", new[] { Temporaria }), ("amostragemProducao", new[] { Soma }),
            ("filtroProducao", new[] { ">= 180" }));
        buscar("Delta,Gama", ("filtroClimaTemp", "> 23"));
        buscar("Gama", ("filtroIVSTrabalhoRenda", "= 0.3"));
        // Filter text without a comparison operator is expected to raise ArgumentException from
        // the BO itself.
        Assert.Throws<ArgumentException>(() => buscar("", ("filtroClimaDef", "maior que 5")));
    }

    [Fact]
    public void graficosDoLocal()
    {
        confere(_graficosBO.selectEvolucaoManejo(11, null, Estado), "area_desmatada", "60,240,540");
        confere(_graficosBO.selectEvolucaoManejoPecuaria(1100001, null, Municipio), "producao", "1000,2000,3000");
        // The three planted-area values for Cafe are database nulls and print empty.
        confere(_graficosBO.selectEvolucaoManejoAgricultura(11, null, "Cafe", Estado), "area_plantada", ",,");
        confere(_graficosBO.selectAgriculturaArea(null, "Micro A", Microrregiao, "Soja"), "area_plantada", "3,6,9");
        confere(_graficosBO.selectAgriculturaProducao(11, null, Estado, null), "producao", "80,160,240");
    }

    [Fact]
    public void graficosDaEstacao()
    {
        // Station names in these calls carry three characters after the station name.
        Assert.Equal("Latossolo", _graficosBO.selectTipoSolo(1100001, null, Municipio, "Estacao Alfa100"));
        confere(_graficosBO.selectFatoresMeteorologicos(11, null, Estado, "Estacao Gama200"), "temperatura", "23,24,25");
        confere(_graficosBO.selectBalancoHidricoExtratoSimples(null, "Alfa", Municipio, "Estacao Alfa100"), "def", "-1,-2,-3");
        var completo = _graficosBO.selectBalancoHidricoExtratoCompleto(null, null, Municipio, "Estacao Alfa100");
        confere(completo, "retirada", "-1,0,0");
        confere(completo, "reposicao", "0,0,1");
        confere(_graficosBO.selectBalancoHidricoEntradasSaidas(null, null, Municipio, "Estacao Delta300"), "precipitacao", "300,600,900");
    }

    [Fact]
    public void nomeDaEstacaoPerdeOsTresUltimosCaracteres()
        => Assert.Null(_graficosBO.selectTipoSolo(null, null, Municipio, "Estacao Alfa"));

    [Fact]
    public void relatorios()
    {
        confere(_graficosBO.selectIVSRelatorio(11, null, Estado), "ivs", "0.22,0.23");
        confere(_graficosBO.selectEvolucaoManejoRelatorio(2101, null, Mesorregiao), "area_desmatada", "40,160,360");
        confere(_graficosBO.selectEvolucaoManejoPecuariaRelatorio(null, "Norte", Regiao), "taxa_lotacao", "2,2,2");
        // Ids and types are parallel as in culturas: one specific culture, then a null id with
        // Permanente.
        var agricultura = _graficosBO.selectAgriculturaRelatorio(null, "Estado Um", new Guid?[] { id("1"), null }, new[] { Temporaria, Permanente },
            Estado);
        confere(agricultura, "valor_producao", "120,240,360");
        // Two stations give six rows, with months 1 to 3 for each.
        confere(_graficosBO.selectClimaRelatorio(new Guid?[] { id("a3"), id("a1") }), "mes", "1,2,3,1,2,3");
    }
}
