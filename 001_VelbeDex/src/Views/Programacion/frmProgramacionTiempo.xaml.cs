#if ANDROID
using VelbeDex.Platforms.Android.Callback;
#endif


namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{
 public String[] cals;
 public String[] cals2;
 public int posicion;
 
 // Diccionario para almacenar los datos agrupados por bloque
 Dictionary<string, List<cProgramacion>> horariosPorBloque;
 Dictionary<int, DataTemplate> asdasdasdasdasdasdss;

 List<string> _bloques;


 

 List<string> listaMaterias ;
 
}
