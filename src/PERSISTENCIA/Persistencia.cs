using Npgsql;
using System;
using System.Data;

namespace PERSISTENCIA;

public class Persistencia
{
    String _conexao;

    public Persistencia(String conexao)
        => _conexao = conexao;

    /// <summary>
    /// Runs one query, its values standing in the SQL as $1, $2 … (the adapter opens and closes the connection).
    /// </summary>
    public DataTable consultar(String sql, params object[] valores)
    {
        var comando = new NpgsqlCommand(sql, new NpgsqlConnection(_conexao));
        foreach (object valor in valores)
            comando.Parameters.Add(new NpgsqlParameter { Value = valor ?? DBNull.Value });
        var tabela = new DataTable();
        new NpgsqlDataAdapter(comando).Fill(tabela);
        return tabela;
    }
}
