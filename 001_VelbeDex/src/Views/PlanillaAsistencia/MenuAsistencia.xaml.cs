/*
 * Menu page whose buttons open attendance screens: two handlers push a page wrapped in a new
 * NavigationPage as a modal, so the opened screen has its own navigation stack.
 */
using System;
using Microsoft.Maui.Controls;

namespace VelbeDex.Views.PlanillaAsistencia
{
    public partial class MenuAsistencia : ContentPage
    {
        bool Validado;
        public MenuAsistencia ()
        {
            InitializeComponent();
            // Hides the navigation bar on this menu only; modal pages opened from it bring their
            // own.
            NavigationPage.SetHasNavigationBar(this, false);
            var tekcorrA = Variables.g_tipoPerso;
        }

        private async void PlanillasdeAsistencia_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new NavigationPage(new PlanillaAsistencia()));
        }

        private async void GrupoWhastapp_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new NavigationPage(new PlanillaAsistenciaW()));
        }

        private async void misDocentesAsistencia_Clicked(object sender, EventArgs e)
        {

        }
    }
}
