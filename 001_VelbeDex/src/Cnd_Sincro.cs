/*
 * Plain property bag with no database attributes. It holds eight integer counts in DT and HD pairs
 * and two attempt counters. Its six strings start null through the null-forgiving initializer
 * despite their non-nullable type. Both DateTime fields hold DateTime.MinValue until set, and the
 * key is the lower-case clave.
 */
using System;

namespace VelbeDex
{
    public class Cnd_Sincro
    {
        public DateTime Fec_Sincronizacion { get; set; }
        public int idCondominio { get; set; }
        public int idCont { get; set; }

        public int CantidadRegistrosAppDT { get; set; }
        public int CantidadRegistrosAppHD { get; set; }
        public int CantidadRegistrosSrvDT { get; set; }
        public int CantidadRegistrosSrvHD { get; set; }
        public int CantidadServerDT  { get; set; }
        public int CantidadServerHD { get; set; }
        public int CantidadMovilDT  { get; set; }
        public int CantidadMovilHD { get; set; }
        public string AppIdCont { get; set; } = null!;
        public string ServerIdCont { get; set; } = null!;
        public string DataASrvHD { get; set; } = null!;
        public string DataAAppHD { get; set; } = null!;
        public string DataASrvDT { get; set; } = null!;
        public string DataAAppDT { get; set; } = null!;

        public int clave { get; set; }

        public int IntentosApp { get; set; }
        public int IntentosServer { get; set; }

        public DateTime FechaTrx { get; set; }
    }
}
