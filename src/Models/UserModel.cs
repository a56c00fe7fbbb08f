/*
 * Holds one user record for forms and grids, with attributes supplying display names, length
 * limits and required checks, and Validate adding checks that span fields. DOB keeps its clock
 * reading but always carries the UTC kind. Password holds the encrypted value. PasswordUnEncrypted
 * and PasswordConfirm decrypt it the first time they are read while still empty. Validate runs
 * three checks in a fixed order: email uniqueness through UserRepository, the password rule, and
 * whether the confirmation matches.
 */
namespace KendoDateSample.Models
{
    using System;
    using System.Collections.Generic;    
    using System.Linq;    
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Script.Serialization;
    using KendoDateSample.Models.Repositories;    

    public class UserModel : IValidatableObject
    {
        /// <summary>
        /// Backing field for DOB; any value stored here has Kind set to Utc by the DOB setter.
        /// </summary>
        private DateTime? _dobUtc;
        public UserModel()
        {
        }

        [DisplayName("Id#")]
        public int Id { get; set; }

        [DataType(DataType.Date)]
        [DisplayName("Created")]
        public DateTime Created { get; set; }

        [Required(ErrorMessage = "Required")]
        [DisplayName("User Type")]
        public byte UserTypeId { get; set; }
        
        [StringLength(50)]
        [Required(ErrorMessage = "Required")]
        [DisplayName("First Name")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Required")]
        [StringLength(50)]
        [DisplayName("Last Name")]
        public string LastName { get; set; }

        [StringLength(100)]
        [DisplayName("Email")]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }

        /// <summary>
        /// Stores the encrypted password that the two plaintext properties decrypt; ScriptIgnore
        /// keeps it out of JavaScriptSerializer output.
        /// </summary>
        [StringLength(100)]
        [DisplayName("Password")]
        [ScriptIgnore]
        public string Password { get; set; }

        [StringLength(100)]
        [DisplayName("Address Line1")]
        public string AddressLine1 { get; set; }

        [StringLength(100)]
        [DisplayName("Address Line2")]
        public string AddressLine2 { get; set; }

        [StringLength(50)]
        [DisplayName("City")]
        public string City { get; set; }

        [StringLength(2)]
        [DisplayName("State")]        
        public string StateId { get; set; }

        [StringLength(10)]
        [DisplayName("Zipcode")]
        public string Zipcode { get; set; }

        [StringLength(20)]
        [DisplayName("Phone")]
        [DataType(DataType.PhoneNumber)]
        public string Phone1 { get; set; }

        [DisplayName("Sales Manager")]
        public int SalesManagerId { get; set; }

        [DisplayName("Sales Rep")]
        public int SalesRepId { get; set; }

        [DisplayName("Doctor")]
        public int DoctorId { get; set; }

        [DisplayName("Active?")]
        public bool IsActive { get; set; }

        public bool UseUtc { get; set; }

        /// <summary>
        /// A plain auto-property, so unlike DOB its DateTimeKind is kept as assigned.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayName("D.O.B.")]
        [DisplayFormat(DataFormatString = "{0:MM/dd/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? DOB2 { get; set; }

        [DataType(DataType.Date)]
        [DisplayName("D.O.B.")]
        [DisplayFormat(DataFormatString = "{0:MM/dd/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? DOB
        {
            get
            {
                return _dobUtc;
            }
            set
            {
                // Reuses the ticks and only relabels the kind, so a midnight reading stays
                // midnight rather than shifting by a time-zone offset as ToUniversalTime would;
                // null stays null.
                _dobUtc = value.HasValue ? new DateTime(value.Value.Ticks, DateTimeKind.Utc) : (DateTime?)null;
            }
        }

        [DisplayName("Carrier")]
        public byte CarrierId { get; set; }
        public string DobString 
        {
            get
            {
                // Formats with the current culture's short date pattern; a missing DOB gives an
                // empty string instead of throwing.
                return this.DOB.HasValue ? this.DOB.Value.ToShortDateString() : string.Empty;
            } 
        }
        public string PhoneFormatted 
        {
            get
            {
                return System.StringExtensions.FormatAsPhoneNumber(this.Phone1);
            }
        }
        public string FullName
        {
            get
            {
                // Null names become empty so the result never shows the word null; LastName "Doe"
                // with a null FirstName gives "Doe, ".
                var firstName = FirstName ?? string.Empty;
                var lastName = LastName ?? string.Empty;
                return string.Format("{0}, {1}", lastName, firstName);
            }
        }

        [Display(Name = "Email Credentials?")]
        public bool IsEmailCredentials { get; set; }

        [Display(Name = "Password")]
        [DataType(DataType.Password)]
        [ScriptIgnore]
        public string PasswordUnEncrypted 
        {
            get
            {
                // Decrypts only while the cached plaintext is empty and Password is set, so
                // assigning empty or null here is undone on the next read whenever Password has a
                // value.
                if (string.IsNullOrEmpty(_passwordUnEncrypted) && !string.IsNullOrEmpty(this.Password))
                {
                    var encryption = new Encryption();
                    _passwordUnEncrypted = encryption.DecryptString(this.Password);
                }
                return _passwordUnEncrypted;
            }
            set
            {
                // Changes only the cached plaintext; Password itself is not re-encrypted or
                // updated.
                _passwordUnEncrypted = value;
            }
        }
        /// <summary>
        /// Starts empty so that the first read falls through to decryption.
        /// </summary>
        private string _passwordUnEncrypted = string.Empty;

        [DataType(DataType.Password)]
        [Display(Name = "Confirm PW")]
        [ScriptIgnore]
        public string PasswordConfirm
        {
            get
            {
                // Until the user sets it, the confirmation defaults to the decrypted stored
                // password, so an untouched edit form passes the match check.
                if (string.IsNullOrEmpty(this._passwordConfirm) && !string.IsNullOrEmpty(this.Password))
                {
                    var encryption = new Encryption();
                    this._passwordConfirm = encryption.DecryptString(this.Password);
                }
                return this._passwordConfirm;
            }
            set
            {
                this._passwordConfirm = value;
            }
        }
        private string _passwordConfirm = string.Empty;

        [Display(Name = "User Type")]
        public string UserTypeName { get; set; }
        public int PrescriptionId { get; set; }

        [DisplayName("RX #")]
        public string RXNumber { get; set; }

        [DisplayName("On Hold?")]
        public bool IsHold { get; set; }

        public string GetTextMessageEmailAddress()
        {
            string emailAddressForMessaging = string.Empty;
            // A CarrierId of 0 means no carrier, and the result is an empty string.
            if (this.CarrierId > 0)
            {
                var carrier = MobileCarrierRepository.One(this.CarrierId);
                // An unknown carrier id leaves only the raw Phone1; with Phone1 "5551234" and
                // suffix "@x" the result is "5551234@x", and the phone is not reformatted.
                string carrierSuffix = carrier != null ? carrier.Suffix : string.Empty;
                emailAddressForMessaging = string.Format("{0}{1}", this.Phone1, carrierSuffix);
            }
            return emailAddressForMessaging;
        }
        public bool GetIsAdministrator()
        {
            // Compares the enum's value cast to byte with the stored type id.
            return (byte)SD.Entity.UserTypes.Administrator == this.UserTypeId;
        }
        public bool GetIsPharmacy()
        {
            // Administrators count as pharmacy users too; both sides are widened to short so the
            // byte id can be compared.
            var pharmacyUserTypes = new[] {
                                            (short)SD.Entity.UserTypes.Pharmacy, 
                                            (short)SD.Entity.UserTypes.Administrator
                                         };
            return pharmacyUserTypes.Contains((short)this.UserTypeId);
        }
        // Validate email not duplicated.
        public bool ValidateEmail()
        {
            if (!string.IsNullOrEmpty(this.Email))
            {
                // Skips the record's own Id, so saving an existing user with an unchanged email is
                // not reported as a duplicate.
                var hasEmailDupe = UserRepository.Any(x => x.Id != this.Id && x.Email == this.Email);
                return !hasEmailDupe;
            }
            return true;
        }
        // Password valid.
        public bool ValidatePassword()
        {
            // An empty password passes, so a record can be saved without setting one; the length
            // and digit rule itself lives in IsValidPassword.
            if (!string.IsNullOrEmpty(this.PasswordUnEncrypted))
            {
                return System.StringExtensions.IsValidPassword(this.PasswordUnEncrypted);
            }
            return true;
        }
        // Confirm password valid.
        public bool ValidatePasswordConfirm()
        {
            // Compares only when at least one side is non-empty; both empty counts as a match.
            if (!string.IsNullOrEmpty(this.PasswordConfirm) || !string.IsNullOrEmpty(this.PasswordUnEncrypted))
            {
                return this.PasswordConfirm == this.PasswordUnEncrypted;
            }
            return true;
        }
        /// <summary>
        /// Yields each failure lazily in the order email, password, confirmation, so all three can
        /// appear together; the member names attach each message to its field.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (!this.ValidateEmail())
            {
                yield return new ValidationResult("Email already exists.", new[] { "Email" });
            }
            if (!this.ValidatePassword())
            {
                yield return new ValidationResult("Passwords must be at least 8 characters & 1 digit.", new[] { "PasswordUnEncrypted" });
            }
            if (!this.ValidatePasswordConfirm())
            {
                yield return new ValidationResult("Password and Confirm PW do not match.", new[] { "PasswordConfirm" });
            }
        }
    }
}
