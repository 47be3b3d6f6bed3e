using PERSISTENCIA;
using System;
using System.Data;
using static Utilitarios.Util;

namespace DAO;

public class IndiceVulnerabilidadeSocialDAO
{
    Persistencia _persistencia;

    public IndiceVulnerabilidadeSocialDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    /// <summary>
    /// No crop condition. The IVS columns are averaged over municípios per year, and over years as
    /// well when sumarizarPorLocal is set.
    /// </summary>
    public DataTable selectIndiceVulnerabilidadeSocial(int[] arrGeocodigoLocal, String[] arrNomeLocal,
        EscalaLocal escalaAgrupamento, int periodoInicio, int periodoFim, Boolean sumarizarPorLocal)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar(consulta.grade("indice_vulnerabilidade_social", new[] { "ivs", "ivs_trabalho_renda", "ivs_capital_humano", "ivs_infraestrutura_urbana" },
            arrGeocodigoLocal, arrNomeLocal, escalaAgrupamento, periodoInicio, periodoFim, null, sumarizarPorLocal));
    }
}
