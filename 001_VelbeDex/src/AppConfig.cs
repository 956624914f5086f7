namespace VelbeDex;

/// <summary>
/// Configuración global de la aplicación
/// </summary>
public static class AppConfig
{
    /// <summary>
    /// Habilita o deshabilita Firebase
    /// Cambiar a false para desactivar Firebase completamente
    /// </summary>
    public static bool HabilitarFirebase { get; set; } = true;
    
    /// <summary>
    /// Modo Debug con mensajes cada paso
    /// Cambiar a false para mostrar solo errores
    /// </summary>
    public static bool DebugConPasos { get; set; } = true;
}
