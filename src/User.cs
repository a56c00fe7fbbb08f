/*
 * Stored user row. Password keeps the encrypted text, which UserModel decrypts as
 * PasswordUnEncrypted, and UserTypeId holds the key of the UserType row that the UserType property
 * loads.
 */
namespace KendoDateSample
{
    using System;

    public partial class User
    {
        public int Id { get; set; }
        public DateTime Created { get; set; }
        public byte UserTypeId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string StateId { get; set; }
        public string Zipcode { get; set; }
        public string Phone1 { get; set; }
        public int SalesManagerId { get; set; }
        public int SalesRepId { get; set; }
        public int DoctorId { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// The only date on the row that may be missing.
        /// </summary>
        public DateTime? DOB { get; set; }
        public byte CarrierId { get; set; }

        /// <summary>
        /// Virtual so Entity Framework can lazy-load it through a proxy.
        /// </summary>
        public virtual UserType UserType { get; set; }
    }
}
