/*
 * Returns the clima rows of one station, in month order, with the station id bound as the query's
 * only parameter and the shared clima column list.
 */
using PERSISTENCIA;
using System;
using System.Data;

namespace DAO;

public class ClimaDAO
{
    Persistencia _persistencia;

    public ClimaDAO(ref Persistencia persistencia)
        => _persistencia = persistencia;

    public DataTable selectClima(Guid idEstacao)
    {
        var consulta = new Consulta(_persistencia);
        return consulta.executar("SELECT " + Consulta.colunasClima + " FROM clima WHERE id_estacao = "
            + consulta.parametro(idEstacao) + " ORDER BY mes");
    }
}
