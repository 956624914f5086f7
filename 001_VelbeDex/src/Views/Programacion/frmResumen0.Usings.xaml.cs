using Microsoft.Maui.Controls;
using Syncfusion.Maui.DataGrid;
using Syncfusion.Maui.Core;   
using System.Numerics;


namespace VelbeDex.Views.Programacion;

public partial class frmResumen0 : ContentPage
{
}
