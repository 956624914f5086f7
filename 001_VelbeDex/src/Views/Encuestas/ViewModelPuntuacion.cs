/*
 * Supplies five fixed option lists for binding to segmented controls that record survey answers.
 * The constructor builds each list once, and every item gets its own text style with the same text
 * color. The lists are plain data, and the class holds no selection state.
 */
using System.Collections.ObjectModel;
using Syncfusion.Maui.Buttons;
using Microsoft.Maui.Graphics;

namespace VelbeDex.Views.Encuestas
{
    /// <summary>
    /// Has no change notification of its own, so assigning a new collection to a property after
    /// binding does not refresh the view; changes made inside an existing collection do.
    /// </summary>
    public class ViewModelPuntuacion
    {
        /// <summary>
        /// A five-step score whose labels are strings, so a selected index maps to score index + 1,
        /// for example index 2 gives "3", and the text must be parsed to get a number.
        /// </summary>
        public ObservableCollection<SfSegmentItem> SegmentItems { get; set; }
        /// <summary>
        /// Two choices: index 0 is "Si", index 1 is "No".
        /// </summary>
        public ObservableCollection<SfSegmentItem> SegmentSiNo { get; set; }
        /// <summary>
        /// Four program choices, the last of which is the catch-all "Otro".
        /// </summary>
        public ObservableCollection<SfSegmentItem> SegmentPrograma { get; set; }
        /// <summary>
        /// Five platform choices, including "No tiene" for none and "Otro" last.
        /// </summary>
        public ObservableCollection<SfSegmentItem> SegmentPlataforma { get; set; }
        /// <summary>
        /// Two choices: index 0 "Inicio", index 1 "Final".
        /// </summary>
        public ObservableCollection<SfSegmentItem> SegmentInicioFinal { get; set; }


        /// <summary>
        /// Item order in each list sets the segment index a control reports, so reordering items
        /// changes what a saved index means.
        /// </summary>
        public ViewModelPuntuacion()
        {
            SegmentItems = new ObservableCollection<SfSegmentItem>()
                {
                    new SfSegmentItem(){ Text="1",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="2",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="3",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="4",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="5",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                };
            SegmentSiNo = new ObservableCollection<SfSegmentItem>()
                {
                    new SfSegmentItem(){ Text="Si" ,TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="No",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                };
            SegmentInicioFinal = new ObservableCollection<SfSegmentItem>()
                {
                    new SfSegmentItem(){ Text="Inicio",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="Final",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                };
            SegmentPrograma = new ObservableCollection<SfSegmentItem>()
                {
                    new SfSegmentItem(){ Text="Zoom",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="Meet",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="Teams",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="Otro",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}}
                };
            SegmentPlataforma = new ObservableCollection<SfSegmentItem>()
                {
                    new SfSegmentItem(){ Text="Moodle",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="ClassRoom",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="Teams",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="No tiene",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}},
                    new SfSegmentItem(){ Text="Otro",TextStyle = new SegmentTextStyle(){TextColor=Color.FromArgb("#3F3F3F")}}
                };
        }

    }
}
