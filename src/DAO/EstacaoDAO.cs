/*
 * Selects weather stations along with their place's code and name at a chosen scale. Both public
 * methods build a condition on one Consulta and pass it to selectEstacoes, which adds the fixed
 * column list and sorts by place name, then station name. One variant filters by lists of places
 * and up to eight climate filters. Each climate filter is a subquery over that station's monthly
 * figures. The other variant filters by one place and optional station ids.
 */
using PERSISTENCIA;
using System;
using System.Data;
using static Utilitarios.Util;

namespace DAO;

public class EstacaoDAO
{
    Persistencia _persistencia;

    public EstacaoDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    /// <summary>
    /// The condition must already be written against aliases l and est, and its values must be
    /// bound on this consulta.
    /// </summary>
    static DataTable selectEstacoes(Consulta consulta, EscalaLocal escala, String condicao)
        => consulta.executar("SELECT est.id_estacao, est.nome AS nome_estacao, est.altitude, est.tipo_solo, " + Consulta.colunasLocal(escala)
            + " FROM estacao est JOIN local l USING (geocodigo_municipio) WHERE " + condicao + " ORDER BY nome, nome_estacao");

    public DataTable selectEstacao(int[] arrGeocodigoLocal, String[] arrNomeLocal,
        EscalaLocal escalaAgrupamento, int periodoInicio, int periodoFim, Amostragem amostragemTemp,
        Amostragem amostragemPrec, Amostragem amostragemEtp, Amostragem amostragemArm, Amostragem amostragemEtr,
        Amostragem amostragemAlt, Amostragem amostragemDef, Amostragem amostragemExc, String filtroTemp,
        String filtroPrec, String filtroEtp, String filtroArm, String filtroEtr, String filtroAlt, String filtroDef, String filtroExc)
    {
        var consulta = new Consulta(_persistencia);
        // The condition ties the monthly series to the outer station row, so each station is
        // tested on its own months within periodoInicio..periodoFim.
        Func<String, String, Amostragem, String> clima = (coluna, filtro, amostragem) => consulta.filtro(filtro,
            Consulta.mensal(coluna, "e.id_estacao = est.id_estacao"), coluna, amostragem, false, periodoInicio, periodoFim);
        return selectEstacoes(consulta, escalaAgrupamento, consulta.locais(arrGeocodigoLocal, arrNomeLocal, escalaAgrupamento)
            + clima("temperatura", filtroTemp, amostragemTemp) + clima("precipitacao", filtroPrec, amostragemPrec)
            + clima("etp", filtroEtp, amostragemEtp) + clima("arm", filtroArm, amostragemArm)
            + clima("etr", filtroEtr, amostragemEtr) + clima("alt", filtroAlt, amostragemAlt)
            + clima("def", filtroDef, amostragemDef) + clima("exc", filtroExc, amostragemExc));
    }

    public DataTable selectEstacao(Guid?[] arrIdEstacao, int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento)
    {
        var consulta = new Consulta(_persistencia);
        // A null or empty id list adds no station test.
        return selectEstacoes(consulta, escalaAgrupamento, consulta.local(geocodigoLocal, nomeLocal, escalaAgrupamento)
            + (arrIdEstacao == null || arrIdEstacao.Length == 0 ? "" : " AND est.id_estacao = ANY(" + consulta.parametro(arrIdEstacao) + ")"));
    }
}
