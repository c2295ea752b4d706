/*
 * Holds the data entered for a new contact as a tree of nested model classes. The outer model owns
 * one person, company, address, contact and other-data section, each created up front so a form
 * can bind to nested properties without null checks. Strings start empty and lists start empty;
 * only the birthdate is nullable, so an unset date stays apart from any real date.
 */
using System;
using System.Collections.Generic;

namespace DorlaBex.Shared.Views.Contact;

public class NewContactModel
{
    public class PersonModel
    {
        public string Firstname { get; set; } = "";
        public string Lastname { get; set; } = "";
        public string Position { get; set; } = "";
        public string Jobfield { get; set; } = "";

        /// <summary>
        /// Uses the nested non-generic KeyValuePair class below rather than the generic struct from
        /// System.Collections.Generic, so both key and value are editable strings.
        /// </summary>
        public List<KeyValuePair> Other { get; set; } = [];
    }

    public class CompanyModel
    {
        public string Name { get; set; } = "";
        public List<LocationModel> Locations { get; set; } = [];
        /// <summary>
        /// A single location held separately from the Locations list; nothing in this class adds it
        /// to that list.
        /// </summary>
        public LocationModel LocationModel { get; set; } = new();
    }

    public class LocationModel
    {
        public string Street { get; set; } = "";
        public string Zip { get; set; } = "";
        public string City { get; set; } = "";
        public string Country { get; set; } = "";
        public string State { get; set; } = "";
    }

    public class ContactModel
    {
        public string EMail { get; set; } = "";
        public string Phone { get; set; } = "";
        public string PhonePrivate { get; set; } = "";
        public string Mobile { get; set; } = "";
        public string MobilePrivate { get; set; } = "";
        public string Website { get; set; } = "";
    }

    public class OtherModel
    {
        /// <summary>
        /// Null means no birthdate was entered.
        /// </summary>
        private DateOnly? _birthdate = null;
        public DateOnly? Birthdate { get => _birthdate; set => _birthdate = value; }
        public string Note { get; set; } = "";
    }

    public class KeyValuePair
    {
        public string Key { get; set; } = "";
        public string Value { get; set; } = "";
    }

    public NewContactModel()
    {
    }

    public PersonModel Person { get; set; } = new();
    public CompanyModel Company { get; set; } = new();
    public LocationModel Address { get; set; } = new();
    public ContactModel Contact { get; set; } = new();
    public OtherModel Other { get; set; } = new();
}
