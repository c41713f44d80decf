/*
 * Moves keyboard focus to the target control when a System.Windows.Interactivity trigger fires;
 * with no target set it only writes a debug line.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Naver_AD_Click.Views
{
    public class SetFocusTrigger : TargetedTriggerAction<Control>
    {
        protected override void Invoke(object parameter)
        {
            if (Target == null)
            {
                Debug.WriteLine("Target == null");
            }
            else
            {
                Target.Focus();
            }
        }
    }
}
