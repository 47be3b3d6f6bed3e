using BO;
using PERSISTENCIA;
using System;
using System.Data;
using System.Linq;
using Utilitarios;

// Prints the states, the production years and the first state's name with its scale label.
var persistencia = new Persistencia(args[0]);
DataTable estados = new LocalBO(ref persistencia).listaEstados();
foreach (DataRow estado in estados.Rows)
    Console.WriteLine(estado["geocodigo"] + " " + estado["nome"]);
Console.WriteLine(String.Join(", ", new TempoBO(ref persistencia).selectAnoProducao(null).Rows.Cast<DataRow>().Select(ano => ano["ano"])));
if (estados.Rows.Count > 0)
    Console.WriteLine(new GraficosBO(ref persistencia).selectNomeLocal((int)estados.Rows[0]["geocodigo"], Util.EscalaLocal.Estado));
