/*
 * Returns livestock production and stocking rate per place and year through Consulta.grade.
 * Production is summed over the place's municípios while the stocking rate is averaged, and
 * sumarizarPorLocal averages both over the years.
 */
using PERSISTENCIA;
using System;
using System.Data;
using static Utilitarios.Util;

namespace DAO;

public class ProducaoPecuariaDAO
{
    Persistencia _persistencia;

    public ProducaoPecuariaDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    public DataTable selectProducaoPecuaria(int[] arrGeocodigoLocal, String[] arrNomeLocal,
        EscalaLocal escalaAgrupamento, int periodoInicio, int periodoFim, Boolean sumarizarPorLocal)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar(consulta.grade("producao_pecuaria", new[] { "producao", "taxa_lotacao" },
            arrGeocodigoLocal, arrNomeLocal, escalaAgrupamento, periodoInicio, periodoFim, null, sumarizarPorLocal));
    }
}
