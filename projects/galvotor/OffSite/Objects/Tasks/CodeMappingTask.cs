/*
 * Queued task carrying a CodeListTypeDescriptorHolder, which stays null until assigned. Its
 * constructor runs after BaseTask's, so link_26px replaces the default to_do_26px image.
 */
using galvotor.Common.Resources.Properties;
using galvotor.OffSite.Objects.Mapping;

namespace galvotor.OffSite.Objects.Tasks
{
    public class CodeMappingTask : BaseTask
    {

        #region Properties

        public CodeListTypeDescriptorHolder CodeListType { get => codeListType; set => codeListType = value; }

        #endregion

        #region Constructors

        public CodeMappingTask() {
            this.Image = Resources.link_26px;
        }

        #endregion

        #region Fields

        private CodeListTypeDescriptorHolder codeListType;

        #endregion
    }
}
