/*
 * A state with an id and a name. DisplayColumn shows and sorts it by Name, and the constructor
 * starts SortOrder at 0.
 */
using System.ComponentModel.DataAnnotations;

namespace TheaterApp.Core.Models
{
    [DisplayColumn("Name", "Name")]
    public class State
    {
        public State()
        {
            SortOrder = 0;
        }

        public string Id { get; set; } = null!;

        public string Name { get; set; } = null!;
        public int SortOrder { get; set; }

    }
}
