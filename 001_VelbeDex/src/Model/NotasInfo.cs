namespace VelbeDex.Model
{
    /// <summary>
    /// One student's partial grades in a group: the row of the backend's vt_alumnos_parciales
    /// view, as the Parciales page reads it.
    /// </summary>
    public class NotasInfo : Views.Notas.frmNotasParciales.fa_NotasParcialesModulo
    {
    }
}
