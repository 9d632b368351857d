/*
 * Abstract base for queued tasks, holding a settable localized Description and an Image that the
 * constructor sets to the to_do_26px resource. Derived constructors run after this one, so any
 * derived constructor that assigns Image replaces that default.
 */
using System.Drawing;
using galvotor.Common.Resources.Properties;
using galvotor.Library.Language.Objects;
using galvotor.Library.TaskQueue;

namespace galvotor.OffSite.Objects.Tasks
{
    public abstract class BaseTask : IQueuedTask {

        #region Properties

        public ILocalizedString Description { get => description; set => description = value; }

        public Image Image { get => image; set => image = value; }

        #endregion

        #region Constructors

        public BaseTask() {
            Image = Resources.to_do_26px;
        }

        #endregion

        #region Fields

        private ILocalizedString description;
        private Image image;

        #endregion
    }
}
