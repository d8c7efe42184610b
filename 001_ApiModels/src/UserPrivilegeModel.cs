/*
 * Per-user permission flags, one row per UserId. Most areas have a plural flag for the section
 * plus Add, Delete and Update flags for its actions. The shown code does not tie the action flags
 * to the section flag, so each is read on its own.
 */
namespace Api.Models
{
    public class UserPrivilegeModel
    {
        public System.Guid Id { get; set; }
        public System.Guid UserId { get; set; }

        /// <summary>
        /// Each group follows the same pattern: the plural name covers the section and the three
        /// flags below it cover the actions on its records.
        /// </summary>
        public bool Alerts { get; set; }
        public bool AlertAdd { get; set; }
        public bool AlertDelete { get; set; }
        public bool AlertUpdate { get; set; }

        public bool Appointments { get; set; }
        public bool AppointmentAdd { get; set; }
        public bool AppointmentDelete { get; set; }
        public bool AppointmentUpdate { get; set; }

        public bool Fingerprints { get; set; }
        public bool FingerprintAdd { get; set; }
        public bool FingerprintDelete { get; set; }
        public bool FingerprintUpdate { get; set; }

        public bool Gates { get; set; }
        public bool GateAdd { get; set; }
        public bool GateDelete { get; set; }
        public bool GateUpdate { get; set; }

        public bool Groups { get; set; }
        public bool GroupAdd { get; set; }
        public bool GroupDelete { get; set; }
        public bool GroupUpdate { get; set; }

        /// <summary>
        /// Linking has no Add or Delete flags. It has Update plus Deport, which matches the
        /// LinkingEndPoints PosDeporting call.
        /// </summary>
        public bool Linking { get; set; }
        public bool LinkingUpdate { get; set; }
        public bool LinkingDeport { get; set; }

        public bool Measures { get; set; }
        public bool MeasureAdd { get; set; }
        public bool MeasureDelete { get; set; }
        public bool MeasureUpdate { get; set; }

        public bool Members { get; set; }
        public bool MemberAdd { get; set; }
        public bool MemberDelete { get; set; }
        public bool MemberUpdate { get; set; }

        public bool Moneys { get; set; }
        public bool MoneyAdd { get; set; }
        public bool MoneyDelete { get; set; }
        public bool MoneyUpdate { get; set; }

        public bool Reserves { get; set; }
        public bool ReserveAdd { get; set; }
        public bool ReserveDelete { get; set; }
        public bool ReserveUpdate { get; set; }

        /// <summary>
        /// Subscriptions have the usual four flags plus Discount, and then nested groups for
        /// freezes and extends.
        /// </summary>
        public bool Subscriptions { get; set; }
        public bool SubscriptionAdd { get; set; }
        public bool SubscriptionDelete { get; set; }
        public bool SubscriptionUpdate { get; set; }
        public bool SubscriptionDiscount { get; set; }
        /// <summary>
        /// The freeze flags follow the section-plus-actions pattern and match
        /// SubscriptionGroupFreezeModel records.
        /// </summary>
        public bool SubscriptionFreezes { get; set; }
        public bool SubscriptionFreezeAdd { get; set; }
        public bool SubscriptionFreezeDelete { get; set; }
        public bool SubscriptionFreezeUpdate { get; set; }
        public bool SubscriptionExtends { get; set; }
        public bool SubscriptionExtendAdd { get; set; }
        public bool SubscriptionExtendDelete { get; set; }
        public bool SubscriptionExtendUpdate { get; set; }

        public bool PaymentMethods { get; set; }
        public bool PaymentMethodAdd { get; set; }
        public bool PaymentMethodDelete { get; set; }
        public bool PaymentMethodUpdate { get; set; }

        public bool Printers { get; set; }
        public bool PrinterAdd { get; set; }
        public bool PrinterDelete { get; set; }
        public bool PrinterUpdate { get; set; }

        public bool Users { get; set; }
        public bool UserAdd { get; set; }
        public bool UserDelete { get; set; }
        public bool UserUpdate { get; set; }
        /// <summary>
        /// A separate flag from the user actions above, for the privileges of users.
        /// </summary>
        public bool UserPrivileges { get; set; }

        /// <summary>
        /// Reports and Settings are single flags with no action flags.
        /// </summary>
        public bool Reports { get; set; }

        public bool Settings { get; set; }


        /// <summary>
        /// Navigation to the user these flags belong to, matching UserId.
        /// </summary>
        public UserModel User { get; set; }
    }
}
