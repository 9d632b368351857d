/*
 * Describes one payment term as an entity class with a primary-key code, a description, three
 * optional day and month counts, and a link to a payment method. The link is kept twice: as
 * PaymentMethodCode, marked as a foreign key to PaymentMethod, and as a PaymentMethod object.
 * These are separate fields, so setting one leaves the other unchanged. Every property is a plain
 * get/set over its own backing field, with no checks.
 */
using galvotor.Library;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
    [LanguageDisplayName("Payment term")]
    [LanguageDescription("PaymentCondition")]
    [Entity("ImportPaymentCondition", IsPersistent = false, DisplayGroup = "General")]
    public class PaymentCondition : CompanyTableBase
    {
        private string _code;

        private string _description;

        /// <summary>
        /// Null means no day count was given, which is different from 0.
        /// </summary>
        private int? _days;

        private int? _proxDateDays;

        private int? _proxDateMonths;

        private string _paymentMethodCode;

        private PaymentMethod _paymentMethod;

        public PaymentCondition() { }

        [LanguageDescription("This field identifies a payment term")]
        [PrimaryKey(0)]
        [LanguageDisplayName("Payment term code")]
        [SystemField]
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

        [SystemField]
        [LanguageDescription("Description of the payment term")]
        [LanguageDisplayName("Payment term description")]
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

        [SystemField]
        [LanguageDescription("The number of days that the is used to calculate the due date")]
        [LanguageDisplayName("Days")]
        public virtual int? Days
        {
            get
            {
                return _days;
            }

            set
            {
                _days = value;
            }
        }

        [LanguageDescription("The number of prox days that the is used to calculate the due date ")]
        [LanguageDisplayName("ProxDateDays")]
        [SystemField]
        public virtual int? ProxDateDays
        {
            get
            {
                return _proxDateDays;
            }

            set
            {
                _proxDateDays = value;
            }
        }

        [SystemField]
        [LanguageDescription("The number of prox months that the is used to calculate the due date")]
        [LanguageDisplayName("ProxDateMonths")]
        public virtual int? ProxDateMonths
        {
            get
            {
                return _proxDateMonths;
            }

            set
            {
                _proxDateMonths = value;
            }
        }

        /// <summary>
        /// Position 0 matches the PrimaryKey(0) on PaymentMethod.Code, so this value is meant to
        /// equal the Code of some PaymentMethod.
        /// </summary>
        [ForeignKey("PaymentMethod", 0)]
        [LanguageDisplayName("Payment method code")]
        [LanguageDescription("This code refers to a payment method")]
        [SystemField]
        public virtual string PaymentMethodCode
        {
            get
            {
                return _paymentMethodCode;
            }

            set
            {
                _paymentMethodCode = value;
            }
        }

        /// <summary>
        /// This property has no SystemField or key attribute, unlike the others. Its getter returns
        /// only what was last assigned, even after PaymentMethodCode changes.
        /// </summary>
        public PaymentMethod PaymentMethod
        {
            get
            {
                return _paymentMethod;
            }

            set
            {
                _paymentMethod = value;
            }
        }
    }
}
