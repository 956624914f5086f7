/*
 * Exposes a collection of grade rows for binding. It is loaded once, at construction, from
 * NotasInfoRepository using the global semester, group and subject values in Variables.
 */
using VelbeDex.Model;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VelbeDex.ViewModel
{
    internal class ViewModelNotas : INotifyPropertyChanged
    {
        NotasInfoRepository notasRepository;
        ObservableCollection<NotasInfo> notasInfo;
        public ViewModelNotas()
        {
            notasRepository = new NotasInfoRepository();
            GenerateRows();
        }

        public ObservableCollection<NotasInfo> NotassInfo
        {
            get
            {
                return notasInfo;
            }
            set
            {
                notasInfo = value;
                // Assigning a new collection raises a change notification so bindings re-read the
                // whole list.
                RaisePropertyChanged("NotassInfo");
            }
        }


        void GenerateRows()
        {
            // The field is set directly, skipping the notification. That is enough here because it
            // only runs in the constructor, before any binding is attached.
            notasInfo = notasRepository.xGenerateOrders(Variables.g_sem_codigo, Variables.g_grp_grupo, Variables.g_mat_codigo);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
