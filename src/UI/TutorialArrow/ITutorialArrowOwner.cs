/*
 * Declares a pair of calls for showing and hiding a tutorial arrow.
 */
namespace UI.TutorialArrow
{
    public interface ITutorialArrowOwner
    {
        public void ShowArrow();

        public void HideArrow();
    }
}
