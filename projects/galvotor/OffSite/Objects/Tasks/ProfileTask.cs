/*
 * Queued task carrying a ProfileWrapper. Its empty constructor keeps BaseTask's to_do_26px image,
 * unlike the other task types here.
 */
using galvotor.Common.Objects.Profile;

namespace galvotor.OffSite.Objects.Tasks
{
    public class ProfileTask : BaseTask {
        #region Properties

        public ProfileWrapper Profile { get => profile; set => profile = value; }

        #endregion

        #region Constructors

        public ProfileTask() {
        }

        #endregion

        #region Fields

        private ProfileWrapper profile;

        #endregion
    }
}
