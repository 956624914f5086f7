/*
 * Binding converter that picks a row background colour for a frmProgramacion.fa_Cartelera item
 * from its mat_anclada and estado fields. Variables.mostrarYaProgramadasApp selects between two
 * rule sets, and any other value gives white.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace VelbeDex.Views.Programacion
{
	public class ColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null)
			{
				frmProgramacion.fa_Cartelera fa_Cartelera = value as frmProgramacion.fa_Cartelera;
                 if (fa_Cartelera != null)
					{
						// With the flag set, only items whose mat_anclada is "X" get colour:
						// LightSteelBlue when confirmed, otherwise LightGray.
						if (Variables.mostrarYaProgramadasApp)
						{
							if (fa_Cartelera.mat_anclada == "X")
							{
								
								if (fa_Cartelera.estado.Trim().ToUpper() == "CONFIRMADA")
								{
									return Colors.LightSteelBlue;
								}

								return Colors.LightGray;

							}

							return Colors.White;
						}
						else
						{
							// With the flag off, confirmation alone is enough for blue. For
							// example, mat_anclada "" and estado " confirmada " becomes
							// "CONFIRMADA" after Trim and ToUpper, giving LightSteelBlue.
							if (fa_Cartelera.mat_anclada == "X" || fa_Cartelera.estado.Trim().ToUpper() == "CONFIRMADA")
							{
								if (fa_Cartelera.estado.Trim().ToUpper() == "CONFIRMADA")
								{
									return Colors.LightSteelBlue;
								}

								return Colors.LightGray;

							}

							if ((fa_Cartelera.estado.Trim().ToUpper() == "SIN CONFIRMAR"))
							{
								// Any non-empty value, including null, which is not equal to "",
								// gives grey. Only an empty string stays white.
								if(fa_Cartelera.mat_anclada != ""){
									return Colors.LightGray;
								}

								return Colors.White;
							}
							else
							{
								return Colors.White;
							}
						}
					}

					return Colors.White;
				}
			return Colors.White;
		}

		/// <summary>
		/// One-way converter: a binding that writes back through it throws.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
