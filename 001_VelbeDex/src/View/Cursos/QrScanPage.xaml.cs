/*
 * Modal camera page that scans one- and two-dimensional barcodes. It stores the first decoded
 * value in Variables.strQR and then closes itself. Cancel closes the page without storing
 * anything. OnAppearing and OnDisappearing switch IsDetecting so scanning only runs while the page
 * is on screen.
 */
using System;
using System.Linq;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.ApplicationModel;

using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;

using Microsoft.Maui.Controls.Xaml;

namespace VelbeDex.Views.Cursos;

public partial class QRScanPage : ContentPage
{
    public QRScanPage()
    {
        InitializeComponent();

        // Multiple = false reports one barcode per detection, and AutoRotate allows codes held at
        // an angle to be read.
        cameraBarcodeReaderView.Options = new BarcodeReaderOptions
        {
            Formats = BarcodeFormats.OneDimensional | BarcodeFormats.TwoDimensional,
            AutoRotate = true,
            Multiple = false
        };
    }

    private async void BarcodesDetected(object sender, BarcodeDetectionEventArgs e)
    {
        var result = e.Results?.FirstOrDefault();
        if (result != null)
        {
            // Turned off first so frames that arrive while the page closes don't overwrite the
            // value or pop the page twice.
            cameraBarcodeReaderView.IsDetecting = false;

            Variables.strQR = result.Value.ToString();
            // The pop is sent to the main thread because the detection event may arrive on a
            // non-UI thread.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await Navigation.PopModalAsync();
            });
        }
    }

    /// <summary>
    /// Leaves Variables.strQR untouched, so it keeps whatever value it held before.
    /// </summary>
    private async void OnCancelClicked(object sender, EventArgs e)
    {
        cameraBarcodeReaderView.IsDetecting = false;
        await Navigation.PopModalAsync();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Habilita la detección nuevamente al mostrar la página
        cameraBarcodeReaderView.IsDetecting = true;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Detiene la detección al salir de la página para evitar procesamiento adicional en background
        cameraBarcodeReaderView.IsDetecting = false;
    }
}
