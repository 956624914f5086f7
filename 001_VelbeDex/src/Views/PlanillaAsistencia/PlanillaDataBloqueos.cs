/*
 * Builds a bindable collection of clsPlanillaAsistenciaBloqueos rows from the shared
 * Variables.VCabecerasBloqueos data. The constructor fills it at once, so the collection reflects
 * whatever VCabecerasBloqueos holds at construction time. Later calls to GeneratePlanillaBloqueos
 * rebuild it from the current contents. Only the first source entry is copied: id, lin, bq and d1
 * to d40 are carried over, and the two alm_ text fields are set to empty strings.
 */
using VelbeDex.Datos;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VelbeDex.Views.PlanillaAsistencia
{
    public class PlanillaDataBloqueos
    {
        /// <summary>
        /// Replaced as a whole new instance on each regeneration rather than cleared and refilled;
        /// the class raises no property-change notification, so anything that captured the earlier
        /// instance keeps reading it.
        /// </summary>
        public ObservableCollection<clsPlanillaAsistenciaBloqueos> PlanillaasBloqueos
        {
            get;
            private set;
        }

        /// <summary>
        /// Variables.VCabecerasBloqueos must already hold at least one entry before construction,
        /// because generation runs here.
        /// </summary>
        public PlanillaDataBloqueos()
        {
            this.GeneratePlanillaBloqueos();
        }

        /// <summary>
        /// Builds new row objects from the source values instead of adding the source entries
        /// themselves.
        /// </summary>
        public void GeneratePlanillaBloqueos()
        {
            // Filled as a local and assigned to the property only after the loop, so the property
            // is never set to a partially built collection.
            ObservableCollection<clsPlanillaAsistenciaBloqueos> PlanillaasBloqueos = new ObservableCollection<clsPlanillaAsistenciaBloqueos>();
            // The bound of 1 makes the loop run exactly once with VContador 0, so the result has
            // one row even when the source has several. If the source is empty, ElementAt(0)
            // throws ArgumentOutOfRangeException and the exception escapes the constructor.
            for (int VContador = 0; VContador < 1; VContador++)
            {
                // alm_registro and alm_nombre are set to empty strings rather than read from the
                // source. Every other field calls ElementAt again, which indexes directly on a
                // list source but walks any other sequence from the start each time.
                PlanillaasBloqueos.Add(new clsPlanillaAsistenciaBloqueos
                {
                    id = Variables.VCabecerasBloqueos.ElementAt(VContador).id,
                    lin = Variables.VCabecerasBloqueos.ElementAt(VContador).lin,
                    alm_registro = "",
                    alm_nombre = "",
                    bq = Variables.VCabecerasBloqueos.ElementAt(VContador).bq,
                    d1 = Variables.VCabecerasBloqueos.ElementAt(VContador).d1,
                    d2 = Variables.VCabecerasBloqueos.ElementAt(VContador).d2,
                    d3 = Variables.VCabecerasBloqueos.ElementAt(VContador).d3,
                    d4 = Variables.VCabecerasBloqueos.ElementAt(VContador).d4,
                    d5 = Variables.VCabecerasBloqueos.ElementAt(VContador).d5,
                    d6 = Variables.VCabecerasBloqueos.ElementAt(VContador).d6,
                    d7 = Variables.VCabecerasBloqueos.ElementAt(VContador).d7,
                    d8 = Variables.VCabecerasBloqueos.ElementAt(VContador).d8,
                    d9 = Variables.VCabecerasBloqueos.ElementAt(VContador).d9,
                    d10 = Variables.VCabecerasBloqueos.ElementAt(VContador).d10,
                    d11 = Variables.VCabecerasBloqueos.ElementAt(VContador).d11,
                    d12 = Variables.VCabecerasBloqueos.ElementAt(VContador).d12,
                    d13 = Variables.VCabecerasBloqueos.ElementAt(VContador).d13,
                    d14 = Variables.VCabecerasBloqueos.ElementAt(VContador).d14,
                    d15 = Variables.VCabecerasBloqueos.ElementAt(VContador).d15,
                    d16 = Variables.VCabecerasBloqueos.ElementAt(VContador).d16,
                    d17 = Variables.VCabecerasBloqueos.ElementAt(VContador).d17,
                    d18 = Variables.VCabecerasBloqueos.ElementAt(VContador).d18,
                    d19 = Variables.VCabecerasBloqueos.ElementAt(VContador).d19,
                    d20 = Variables.VCabecerasBloqueos.ElementAt(VContador).d20,
                    d21 = Variables.VCabecerasBloqueos.ElementAt(VContador).d21,
                    d22 = Variables.VCabecerasBloqueos.ElementAt(VContador).d22,
                    d23 = Variables.VCabecerasBloqueos.ElementAt(VContador).d23,
                    d24 = Variables.VCabecerasBloqueos.ElementAt(VContador).d24,
                    d25 = Variables.VCabecerasBloqueos.ElementAt(VContador).d25,
                    d26 = Variables.VCabecerasBloqueos.ElementAt(VContador).d26,
                    d27 = Variables.VCabecerasBloqueos.ElementAt(VContador).d27,
                    d28 = Variables.VCabecerasBloqueos.ElementAt(VContador).d28,
                    d29 = Variables.VCabecerasBloqueos.ElementAt(VContador).d29,
                    d30 = Variables.VCabecerasBloqueos.ElementAt(VContador).d30,
                    d31 = Variables.VCabecerasBloqueos.ElementAt(VContador).d31,
                    d32 = Variables.VCabecerasBloqueos.ElementAt(VContador).d32,
                    d33 = Variables.VCabecerasBloqueos.ElementAt(VContador).d33,
                    d34 = Variables.VCabecerasBloqueos.ElementAt(VContador).d34,
                    d35 = Variables.VCabecerasBloqueos.ElementAt(VContador).d35,
                    d36 = Variables.VCabecerasBloqueos.ElementAt(VContador).d36,
                    d37 = Variables.VCabecerasBloqueos.ElementAt(VContador).d37,
                    d38 = Variables.VCabecerasBloqueos.ElementAt(VContador).d38,
                    d39 = Variables.VCabecerasBloqueos.ElementAt(VContador).d39,
                    d40 = Variables.VCabecerasBloqueos.ElementAt(VContador).d40
                });
            }

            this.PlanillaasBloqueos = PlanillaasBloqueos;
        }
    }
}
