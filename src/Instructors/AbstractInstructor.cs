/*
 * Subclasses call NotifyInstructorOver to raise OnOver; the empty default handler means raising it
 * with no subscribers does not throw.
 */
using System;

namespace Instructors
{
    public abstract class AbstractInstructor
    {
        public event Action OnOver = () => { };

        protected void NotifyInstructorOver()
        {
            OnOver();
        }
    }
}
