/*
 * Returns crop figures per place, crop and year through Consulta.grade, limited to the crop
 * entries given as ids or types. Giving no entries includes every crop. The five figures are
 * summed over the place's municípios, and with sumarizarPorLocal they are averaged over the years
 * for each place and crop.
 */
using PERSISTENCIA;
using System;
using System.Data;
using static Utilitarios.Util;

namespace DAO;

public class ProducaoAgriculturaDAO
{
    Persistencia _persistencia;

    public ProducaoAgriculturaDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    public DataTable selectProducaoAgricultura(int[] arrGeocodigoLocal, String[] arrNomeLocal,
        EscalaLocal escalaAgrupamento, int periodoInicio, int periodoFim, Guid?[] arrIdCultura, TipoCultura[] arrTipoCultura,
        Boolean sumarizarPorLocal)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar(consulta.grade("producao_agricultura",
            new[] { "producao", "valor_producao", "area_plantada", "area_colhida", "area_perdida" }, arrGeocodigoLocal, arrNomeLocal,
            escalaAgrupamento, periodoInicio, periodoFim, consulta.culturas(arrIdCultura, arrTipoCultura), sumarizarPorLocal));
    }
}
