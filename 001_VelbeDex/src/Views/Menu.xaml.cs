/*
 * Main menu page whose buttons each open an app section as a modal page wrapped in its own
 * NavigationPage. Most click handlers hand off to an async void helper. The helper first checks
 * connectivity through Tareas.internetActive and shows an alert and stops when offline. Otherwise
 * it pushes the section, showing a loading overlay first for most sections. Exceptions raised
 * while opening a section are caught and shown as a generic error alert, hiding the overlay first
 * wherever one was shown.
 */
using VelbeDex.Utiles;
using VelbeDex.Views.Carreras;
using VelbeDex.Views.Notas;
using VelbeDex.Views.Documentos;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;

namespace VelbeDex.Views
{
    public partial class Menu : ContentPage
    {
        public Menu()
        {
            InitializeComponent();

            // Hides the navigation bar for this page when it is hosted inside a NavigationPage, so
            // the menu shows no title bar.
            NavigationPage.SetHasNavigationBar(this, false);
        }

        /// <summary>
        /// Pops every page above the first one in the current navigation stack, returning to the
        /// root page.
        /// </summary>
        async Task ClosePage()
        {
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// The helper is async void, so this handler returns at once; any error is handled inside
        /// the helper rather than here.
        /// </summary>
        private void Notas_Clicked(object sender, EventArgs e)
        {
            _frmNotas();
        }

        private bool Validado = false;

        private async void _frmNotas()
        {
            try
            {
                // A new Tareas instance is created for each check. The check comes before the
                // overlay, so offline users only see the alert.
                if (!new Tareas().internetActive())
                {
                    await DisplayAlert("Sistema", "No tiene conexión a Internet. Intente mas tarde", "Ok");
                }
                else
                {
                    UserDialogs.Instance.Loading("Recuperando tus notas....", null, true);
                    // Wrapping the page in its own NavigationPage gives the modal its own stack
                    // and bar, so pages it pushes stay inside the modal.
                    await Navigation.PushModalAsync(new NavigationPage(new frmNotas()));
                }
            }
            catch (Exception ex)
            {
                Exception error = ex;
                // The overlay is cleared before the alert so it does not stay up over the menu
                // after a failure.
                UserDialogs.Instance.HideHud();
                await DisplayAlert("Error", "Ocurrió un error al abrir las notas. Intente nuevamente.", "Ok");
            }
        }

        private async void _frmCarreras()
        {
            
        }

        private async void Carrera_Clicked(object sender, EventArgs e)
        {
            // The careers page is pushed directly, with no connectivity check, overlay or error
            // handling, unlike the other sections.
            await Navigation.PushModalAsync(new NavigationPage(new frmCarreras()));

            _frmCarreras();
        }

        private async void _frmDocumentos()
        {
            try
            {
                if (!(new Tareas()).internetActive())
                {
                    await DisplayAlert("Internet", "No existe conexión a Internet. Intente más tarde.", "Ok");
                }
                else
                {
                    // No overlay is shown for documents, so the catch block below has none to
                    // hide.
                    await Navigation.PushModalAsync(new NavigationPage(new frm_DocumentosFaltantes()));
                }
            }
            catch (Exception ex)
            {
                Exception error = ex;
                await DisplayAlert("Error", "Ocurrió un error al abrir los documentos. Intente nuevamente.", "Ok");
            }
        }

        private void Documentos_Clicked(object sender, EventArgs e)
        {
            _frmDocumentos();
        }

        private async void _frmHorarios()
        {
            try
            {
                if (!(new Tareas()).internetActive())
                {
                    await DisplayAlert("Internet", "No existe conexión a Internet. Intente más tarde.", "Ok");
                }
                else
                {
                    UserDialogs.Instance.Loading("Recuperando tus materias....", null, true);
                    // Yields briefly so the overlay can be drawn before frmHorarios is constructed
                    // and pushed on the UI thread.
                    await Task.Delay(100);
                    await Navigation.PushModalAsync(new NavigationPage(new frmHorarios()));
                    // Hidden only after the push completes, so the overlay covers both page
                    // construction and the modal transition.
                    UserDialogs.Instance.HideHud();
                }
            }
            catch (Exception ex)
            {
                Exception error = ex;
                UserDialogs.Instance.HideHud();
                await DisplayAlert("Error", "Ocurrió un error al abrir los horarios. Intente nuevamente.", "Ok");
            }
        }

        private async void Horarios_Clicked(object sender, EventArgs e)
        {
            // No await here: the helper runs fire-and-forget and catches its own exceptions.
            _frmHorarios();
        }

        private async void _frmAvanceAcad()
        {
            try
            {
                if (!(new Tareas()).internetActive())
                {
                    await DisplayAlert("Internet", "No existe conexión a Internet. Intente más tarde.", "Ok");
                }
                else
                {
                    // Same sequence as the timetable helper: show the overlay, yield 100 ms, push,
                    // then hide once the push has finished.
                    UserDialogs.Instance.Loading("Recuperando tus materias....", null, true);
                    await Task.Delay(100);
                    await Navigation.PushModalAsync(new NavigationPage(new frmAvanceAcad()));
                    UserDialogs.Instance.HideHud();
                }
            }
            catch (Exception ex)
            {
                Exception error = ex;
                UserDialogs.Instance.HideHud();
                await DisplayAlert("Error", "Ocurrió un error al abrir el avance académico. Intente nuevamente.", "Ok");
            }
        }

        private void Avance_Clicked(object sender, EventArgs e)
        {
            _frmAvanceAcad();
        }

        private async void _frmNotasParciales()
        {
            try
            {
                if (!(new Tareas()).internetActive())
                {
                    await DisplayAlert("Internet", "No existe conexión a Internet. Intente más tarde.", "Ok");
                }
                else
                {
                    // Follows the same path as _frmNotas: overlay, then push. The overlay is
                    // hidden in this method only if an exception is caught.
                    UserDialogs.Instance.Loading("Recuperando tus notas....", null, true);
                    await Navigation.PushModalAsync(new NavigationPage(new frmNotasParciales()));
                }
            }
            catch (Exception ex)
            {
                Exception error = ex;
                UserDialogs.Instance.HideHud();
                await DisplayAlert("Error", "Ocurrió un error al abrir las notas parciales. Intente nuevamente.", "Ok");
            }
        }

        private void Parciales_Clicked(object sender, EventArgs e)
        {
            _frmNotasParciales();
        }
    }
}
