using Intel.FileSync;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
  /// <summary>
  /// A briefcase tile of the Sync tab. A new, unsaved briefcase has no Briefcase yet.
  /// </summary>
  public class SyncBriefcaseViewModel : ViewModelBase
  {
    public SyncBriefcaseViewModel(Briefcase briefcase, string name, int gridNumber)
    {
      this.Briefcase = briefcase;
      this.Name = name;
      this.GridNumber = gridNumber;
    }

    public Briefcase Briefcase { get; set; }

    public string Name { get; private set; }

    /// <summary>
    /// The place of the tile among the briefcase tiles.
    /// </summary>
    public int GridNumber { get; private set; }

    /// <summary>
    /// Shows the briefcase's name again after a rename.
    /// </summary>
    public void UpdateName()
    {
      this.Name = this.Briefcase.Name;
      this.OnPropertyChanged("Name");
    }

    /// <summary>
    /// Deletes the briefcase through the Sync tab's view model.
    /// </summary>
    public void DeleteBriefcase()
    {
      App.HomeViewModel.SyncViewModel.DeleteBriefcase(this);
    }
  }
}
