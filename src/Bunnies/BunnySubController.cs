/*
 * Base for bunny sub-controllers: BunnyController calls InitSubscribers on all of them, then Init,
 * and each one unsubscribes itself after its OnBunnyDestruction hook runs.
 */
namespace Bunnies
{
    public abstract class BunnySubController
    {
        protected readonly BunnyController bunnyController;

        protected BunnySubController(BunnyController bunnyController)
        {
            this.bunnyController = bunnyController;
            this.bunnyController.OnBunnyDestroy += HandleBunnyDestruction;
        }

        public virtual void InitSubscribers() { }
        public virtual void Init() { }

        protected virtual void OnBunnyDestruction() {}

        private void HandleBunnyDestruction()
        {
            OnBunnyDestruction();
            bunnyController.OnBunnyDestroy -= HandleBunnyDestruction;
        }
    }
}
