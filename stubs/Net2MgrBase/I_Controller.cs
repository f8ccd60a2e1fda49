// Stand-in for the maker's base library of configuration windows (Net2MgrBase.Controller), which
// can't be had: a small working replacement with only the members that the program calls.
namespace Net2MgrBase.Controller
{
    public delegate void BoolValueChangeHandler(object sender, bool value);

    /// <summary>
    /// One page of the main window.
    /// </summary>
    public interface I_Controller
    {
        bool MustBeConcealed { get; set; }

        void Activate();

        void DeActivate();

        bool IsValid();

        bool IsChanged();

        void WriteSettings();
    }
}
