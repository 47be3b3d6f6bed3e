/*
 * Passes management grid queries for a set of places and years to ManejoDAO and returns its table,
 * adding nothing of its own.
 */
using DAO;
using PERSISTENCIA;
using System;
using System.Data;
using Utilitarios;
using VO;

namespace BO
{
    public class ManejoBO : ManejoVO
    {
        ManejoDAO _manejoDAO;

        public ManejoBO(ref Persistencia persistencia)
        {
            _manejoDAO = new ManejoDAO(ref persistencia);
        }

        /// <summary>
        /// The period bounds are forwarded as given; nothing here checks that periodoManejoInicio
        /// is not after periodoManejoFim.
        /// </summary>
        public DataTable selectManejoGrid(int[] arrGeocodigoLocal, String[] arrNomeLocal,
            Util.EscalaLocal escalaAgrupamento, int periodoManejoInicio, int periodoManejoFim, Boolean sumarizarPorLocal)
        {
            return _manejoDAO.selectManejoGrid(arrGeocodigoLocal, arrNomeLocal,
                escalaAgrupamento, periodoManejoInicio, periodoManejoFim, sumarizarPorLocal);
        }
    }
}
