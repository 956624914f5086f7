/*
 * Supplies a bindable list of ID and description pairs. BookInfo raises change notifications for
 * each property. BookInfoRepository fills its collection at construction from the subtypes of type
 * 903 for the current Variables.g_condo.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace VelbeDex.ViewModels.ListaMensajes
{
    public class BookInfo : INotifyPropertyChanged
    {
        private string iD;
        public string ID
        {
            get { return iD; }
            set
            {
                iD = value;
                OnPropertyChanged("ID");
            }
        }

        private string descripcion;
        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                descripcion = value;
                OnPropertyChanged("Descripcion");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

    }


    public class BookInfoRepository
    {
        private ObservableCollection<BookInfo> bookInfo;
        public ObservableCollection<BookInfo> BookInfo { get => bookInfo; set => bookInfo = value; }

        public BookInfoRepository() => GenerateBookInfo();

        internal void GenerateBookInfo()
        {
            Cnd_SubTipoIncidenciasDB varBanca = new Cnd_SubTipoIncidenciasDB();
            // The query asks for type 903 in the current context.
            var otrosLista = varBanca.GetCnd_SubTipoIncidencias(903, Variables.g_condo);
            bookInfo = new ObservableCollection<BookInfo>();

            for (int i = 0; i < otrosLista.Count(); i++)
            {
                // The idTipo check keeps only type-903 rows, so anything else the query returns is
                // dropped.
                if (otrosLista.ElementAt(i).idTipo == 903)
                {
                    // The numeric subtype id is stored as a string in ID.
                    bookInfo.Add(new BookInfo() { ID = otrosLista.ElementAt(i).idSubTipo.ToString(), Descripcion = otrosLista.ElementAt(i).Descrip_SubTipo });
                }

            }

        }
    }
}
