/*
 * Hands a station id to ClimaDAO.selectClima and returns the DAO's table unchanged, with no checks
 * of its own.
 */
using System;
using DAO;
using Utilitarios;
using System.Data;

namespace BO
{
    public class ClimaBO
    {
        ClimaDAO _climaDAO;

        public ClimaBO(
            ref PERSISTENCIA.Persistencia persistencia)
        {
            _climaDAO = new ClimaDAO(ref persistencia);
        }

        public DataTable selectCulturaAgricola(Guid idEstacao)
        {
            return _climaDAO.selectClima(idEstacao);
        }
    }
}
