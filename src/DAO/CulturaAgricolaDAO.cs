/*
 * Lists crops either by one type or by ids and types among those that have production rows in a
 * place, sorted by name.
 */
using PERSISTENCIA;
using System;
using System.Data;
using static Utilitarios.Util;

namespace DAO;

public class CulturaAgricolaDAO
{
    Persistencia _persistencia;

    public CulturaAgricolaDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    /// <summary>
    /// A single type entry produces "(c.tipo_cultura = $1)".
    /// </summary>
    public DataTable selectCulturaAgricola(TipoCultura tipoCultura)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar("SELECT id_cultura, nome, tipo_cultura FROM cultura_agricola c WHERE "
            + consulta.culturas(null, new[] { tipoCultura }) + " ORDER BY nome");
    }

    /// <summary>
    /// The join keeps only crops that have production rows. DISTINCT collapses the repeated rows
    /// from many years and municípios. Empty arrays and a null place return every crop that has
    /// production.
    /// </summary>
    public DataTable selectCulturaAgricola(Guid?[] arrIdCultura, TipoCultura[] arrTipoCultura,
        int? geocodigoLocal, String nomeLocal, EscalaLocal escalaAgrupamento)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar("SELECT DISTINCT c.id_cultura, c.nome, c.tipo_cultura FROM cultura_agricola c"
            + " JOIN producao_agricultura t USING (id_cultura) JOIN local l USING (geocodigo_municipio) WHERE "
            + consulta.culturas(arrIdCultura, arrTipoCultura) + " AND " + consulta.local(geocodigoLocal, nomeLocal, escalaAgrupamento)
            + " ORDER BY c.nome");
    }
}
