/*
 * Holds the result of a selection made in the UI: a success flag and the chosen value.
 */
namespace galvotor.Library.ConfigItems.Config
{
    public class SelectionThroughUI
    {
        public SelectionThroughUI()
        {
        }

        public bool IsSuccesfull { get; set; }

        public object SelectedValue { get; set; }
    }
}
