/*
 * Serializable record of one contact's name and phone number, saved and loaded as part of the
 * program's binary contact list.
 */
using System;
using System.Numerics;
namespace MenuDrivenContactsApp.Model
{
    [Serializable()]
    class Person
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private BigInteger _phoneNo;
        public BigInteger PhoneNo
        {
            get { return _phoneNo; }
            set { _phoneNo = value; }
        }
    }
}
