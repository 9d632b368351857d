/*
 * Describes a payment method as an entity class holding only a primary-key code and a description,
 * each a plain get/set over its own field. PaymentCondition refers to it through PaymentMethodCode
 * and through its PaymentMethod property.
 */
using galvotor.Library;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
    [LanguageDisplayName("Payment method")]
    [LanguageDescription("PaymentMethod")]
    [Entity("ImportPaymentMethod", IsPersistent = false, DisplayGroup = "General")]
    public class PaymentMethod : CompanyTableBase
    {
        private string _code;

        private string _description;

        public PaymentMethod() { }

        /// <summary>
        /// This is key position 0, the column that PaymentCondition's ForeignKey("PaymentMethod",
        /// 0) points to.
        /// </summary>
        [PrimaryKey(0)]
        [LanguageDescription("This field identifies a payment method")]
        [SystemField]
        [LanguageDisplayName("Payment method code")]
        public override string Code
        {
            get
            {
                return _code;
            }

            set
            {
                _code = value;
            }
        }

        [LanguageDisplayName("Payment method description")]
        [LanguageDescription("Description of the payment method")]
        [SystemField]
        public virtual string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }
    }
}
