/*
 * Returns land-management areas for chosen places and years through Consulta.grade. The four areas
 * are summed over each place's municípios per year, or averaged over the years when
 * sumarizarPorLocal is set.
 */
using PERSISTENCIA;
using System;
using System.Data;
using static Utilitarios.Util;

namespace DAO;

public class ManejoDAO
{
    Persistencia _persistencia;

    public ManejoDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    public DataTable selectManejoGrid(int[] arrGeocodigoLocal, String[] arrNomeLocal,
        EscalaLocal escalaAgrupamento, int periodoManejoInicio, int periodoManejoFim, Boolean sumarizarPorLocal)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar(consulta.grade("manejo", new[] { "area_desmatada", "area_antropizada", "area_floresta", "area_hidrografia" },
            arrGeocodigoLocal, arrNomeLocal, escalaAgrupamento, periodoManejoInicio, periodoManejoFim, null, sumarizarPorLocal));
    }
}
