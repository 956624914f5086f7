/*
 * sqlite-net row class for the Cnd_Tokens table, with one string column per field apart from the
 * plain int id and a non-nullable DateTime fecha.
 */
using System;
using SQLite;

namespace VelbeDex.Datos.Tablas
{
    public class Cnd_Tokens
    {
        public int id { get; set; }
        public string agenda { get; set; }
        public string registro { get; set; }
        /// <summary>
        /// fecha cannot be null in C#, so an object inserted without setting it writes
        /// DateTime.MinValue.
        /// </summary>
        public DateTime fecha { get; set; }
        public string token { get; set; }
        public string sisop { get; set; }
        public string carrera1 { get; set; }
        public string carrera2 { get; set; }
        public string carrera3 { get; set; }
        public string carrera4 { get; set; }
        public string pensum { get; set; }
        public string modalidad { get; set; }
        public string tipo { get; set; }
        public string version { get; set; }
        public string evento { get; set; }
    }
}
