/*
 * Copies every entry of the shared Variables.VPlanillaIOS sequence into a new bindable collection
 * of clsPlanillaAsistenciaIOS rows. The constructor runs the copy at once, and GeneratePlanillaIOS
 * can be called again to rebuild from the current source, replacing the whole instance. Each row
 * takes only lin, alm_registro, alm_nombre and d1 to d40 from the source. id, sem_codigo,
 * mat_codigo, grp_grupo, fs, fj and bq keep their defaults: 0 for id and null for the rest.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VelbeDex.Datos;

namespace VelbeDex.Views.PlanillaAsistencia
{
    public class PlanillaDataIOS
    {       
        /// <summary>
        /// A new instance is assigned on each rebuild and no change notification is raised for this
        /// property, so holders of the old instance do not see later rebuilds.
        /// </summary>
        public ObservableCollection<clsPlanillaAsistenciaIOS> PlanillaasIOS { get; private set; }
        
        public PlanillaDataIOS()
        {
            this.GeneratePlanillaIOS();
        }
        
        /// <summary>
        /// Produces rows in the same order as the source, one row per source entry.
        /// </summary>
        public void GeneratePlanillaIOS()
        {
            // Built as a local and assigned to the property only once it is filled.
            ObservableCollection<clsPlanillaAsistenciaIOS> PlanillaasIOS = new ObservableCollection<clsPlanillaAsistenciaIOS>();
            // Count() is evaluated again on every pass, so the bound follows the source's current
            // size. An empty source gives an empty collection rather than an error. With 3 source
            // entries, VContador takes 0, 1 and 2, and three rows are added.
            for (int VContador = 0; VContador < Variables.VPlanillaIOS.Count(); VContador++)
            {
                // Each property read calls ElementAt(VContador) anew; on a list source this is a
                // direct index, and on any other sequence it enumerates up to that position each
                // time.
                PlanillaasIOS.Add(new clsPlanillaAsistenciaIOS
                {
                    lin = Variables.VPlanillaIOS.ElementAt(VContador).lin,
                    alm_registro = Variables.VPlanillaIOS.ElementAt(VContador).alm_registro,
                    alm_nombre = Variables.VPlanillaIOS.ElementAt(VContador).alm_nombre,
                    d1 = Variables.VPlanillaIOS.ElementAt(VContador).d1,
                    d2 = Variables.VPlanillaIOS.ElementAt(VContador).d2,
                    d3 = Variables.VPlanillaIOS.ElementAt(VContador).d3,
                    d4 = Variables.VPlanillaIOS.ElementAt(VContador).d4,
                    d5 = Variables.VPlanillaIOS.ElementAt(VContador).d5,
                    d6 = Variables.VPlanillaIOS.ElementAt(VContador).d6,
                    d7 = Variables.VPlanillaIOS.ElementAt(VContador).d7,
                    d8 = Variables.VPlanillaIOS.ElementAt(VContador).d8,
                    d9 = Variables.VPlanillaIOS.ElementAt(VContador).d9,
                    d10 = Variables.VPlanillaIOS.ElementAt(VContador).d10,
                    d11 = Variables.VPlanillaIOS.ElementAt(VContador).d11,
                    d12 = Variables.VPlanillaIOS.ElementAt(VContador).d12,
                    d13 = Variables.VPlanillaIOS.ElementAt(VContador).d13,
                    d14 = Variables.VPlanillaIOS.ElementAt(VContador).d14,
                    d15 = Variables.VPlanillaIOS.ElementAt(VContador).d15,
                    d16 = Variables.VPlanillaIOS.ElementAt(VContador).d16,
                    d17 = Variables.VPlanillaIOS.ElementAt(VContador).d17,
                    d18 = Variables.VPlanillaIOS.ElementAt(VContador).d18,
                    d19 = Variables.VPlanillaIOS.ElementAt(VContador).d19,
                    d20 = Variables.VPlanillaIOS.ElementAt(VContador).d20,
                    d21 = Variables.VPlanillaIOS.ElementAt(VContador).d21,
                    d22 = Variables.VPlanillaIOS.ElementAt(VContador).d22,
                    d23 = Variables.VPlanillaIOS.ElementAt(VContador).d23,
                    d24 = Variables.VPlanillaIOS.ElementAt(VContador).d24,
                    d25 = Variables.VPlanillaIOS.ElementAt(VContador).d25,
                    d26 = Variables.VPlanillaIOS.ElementAt(VContador).d26,
                    d27 = Variables.VPlanillaIOS.ElementAt(VContador).d27,
                    d28 = Variables.VPlanillaIOS.ElementAt(VContador).d28,
                    d29 = Variables.VPlanillaIOS.ElementAt(VContador).d29,
                    d30 = Variables.VPlanillaIOS.ElementAt(VContador).d30,
                    d31 = Variables.VPlanillaIOS.ElementAt(VContador).d31,
                    d32 = Variables.VPlanillaIOS.ElementAt(VContador).d32,
                    d33 = Variables.VPlanillaIOS.ElementAt(VContador).d33,
                    d34 = Variables.VPlanillaIOS.ElementAt(VContador).d34,
                    d35 = Variables.VPlanillaIOS.ElementAt(VContador).d35,
                    d36 = Variables.VPlanillaIOS.ElementAt(VContador).d36,
                    d37 = Variables.VPlanillaIOS.ElementAt(VContador).d37,
                    d38 = Variables.VPlanillaIOS.ElementAt(VContador).d38,
                    d39 = Variables.VPlanillaIOS.ElementAt(VContador).d39,
                    d40 = Variables.VPlanillaIOS.ElementAt(VContador).d40
                });
            }
            
            this.PlanillaasIOS = PlanillaasIOS;
        }
    }
}
