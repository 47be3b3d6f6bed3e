/*
 * Lists the distinct years or months found in a table, in ascending order, optionally starting
 * from a given value. Production years are the union of crop and livestock years, so a year found
 * in either table appears once.
 */
using PERSISTENCIA;
using System;
using System.Data;

namespace DAO;

public class TempoDAO
{
    Persistencia _persistencia;

    public TempoDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    /// <summary>
    /// A null inicio returns every value. Otherwise only values at or above inicio are returned.
    /// </summary>
    DataTable selectPeriodo(String coluna, String origem, int? inicio)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar("SELECT DISTINCT " + coluna + " FROM " + origem
            + (inicio == null ? "" : " WHERE " + coluna + " >= " + consulta.parametro(inicio)) + " ORDER BY 1");
    }

    public DataTable selectAnoProducao(int? anoInicial)
        => selectPeriodo("ano", "(SELECT ano FROM producao_agricultura UNION SELECT ano FROM producao_pecuaria) producao", anoInicial);

    public DataTable selectAnoManejo(int? anoInicial)
        => selectPeriodo("ano", "manejo", anoInicial);

    public DataTable selectAnoIVS(int? anoInicial)
        => selectPeriodo("ano", "indice_vulnerabilidade_social", anoInicial);

    public DataTable selectMesClima(int? mesInicial)
        => selectPeriodo("mes", "clima", mesInicial);
}
