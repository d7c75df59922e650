/*
 * Runs a console contact book that keeps Person records in a shared static list and mirrors that
 * list to a file with BinaryFormatter. Main makes sure the file exists, loads the saved list, then
 * hands control to a menu loop. Each new contact is appended and the whole list is written back,
 * so the file holds the full current set. Loading goes through a binder that rejects any type
 * outside the contact list's own types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Numerics;
using MenuDrivenContactsApp.Model;

namespace MenuDrivenContactsApp
{
    class Program
    {
        /// <summary>
        /// Shared by every method: DeSerializeData replaces it, add appends to it and ListPeoples
        /// reads it.
        /// </summary>
        private static List<Person> peoples = new List<Person>();

        private static string path = @"D:\test\.NET\ContactDet.txt";
        static void Main(string[] args)
        {
            // Create a new file
            if (!File.Exists(path))
            {
                // Creates an empty file and closes it at once, so OpenRead in DeSerializeData can
                // open it; the empty stream then fails to deserialize, the catch prints the
                // message and the list stays empty.
                using (File.CreateText(path))
                {
                }
                DeSerializeData();
                CreateContacts();
                Console.ReadLine();

            }
            else
            {
                DeSerializeData();
                CreateContacts();
                Console.ReadLine();
            }

            
        }

        private static void CreateContacts()
        {
            string input = "";
            // Loops until the user types exit or input ends, when ReadLine returns null; any
            // choice other than 1 or 2 is ignored and the prompt repeats.
            while (input != "exit" && input != null)
            {
                Console.Write("\nPlease enter your choice: ");
                input = Console.ReadLine();
                switch (input)
                {
                    //1. Create contact
                    case "1":
                        add();
                        break;
                    //2. Show all contacts
                    case "2":
                        ListPeoples();
                        break;
                }
            }
        }
        /*Function to get details like name,phone number from the user */
        private static void add()
        {
            Person p = new Person();
            Console.Write("\nEnter Name: ");
            p.Name = Console.ReadLine();
            Console.Write("\nEnter Phone Number: ");
            BigInteger phoneNo;
            // Text that is not an integer stops here, so nothing is added or saved; the number
            // keeps no leading zeros, so 0123 is stored as 123.
            if (!BigInteger.TryParse(Console.ReadLine(), out phoneNo))
            {
                Console.WriteLine("\nInvalid phone number: the contact is not saved.");
                return;
            }
            p.PhoneNo = phoneNo;
            peoples.Add(p);
            // Rewrites the whole list after each addition rather than appending one record.
            SerializeData(peoples);
        }

        /*This Serialize function helps serialize the given List(persons) */
        private static void SerializeData(List<Person> p)
        {
            //Create File stream in write mode
            using (FileStream fs = File.Open(path, FileMode.Create))
            {
                try
                {
                    //Instantiate Binary Formatter i.e Serializing/Deserializing Objects in binary format.
                    BinaryFormatter bformatter = new BinaryFormatter();

                    //Serialize the Binary Format List(Person)
                    bformatter.Serialize(fs, p);


                }
                catch (SerializationException e)
                {
                    Console.WriteLine("Exception: " + e.Message);
                }
            }

        }
        /*This DeSerialize Function helps to deserialize the stored List(Person) */
        private static void DeSerializeData()
        {
            using (FileStream fileStream = File.OpenRead(path))
            {
                try
                {
                    //Instantiate Binary Formatter i.e Serializing/Deserializing Objects in binary format.
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    // Every type named in the stream goes through PersonListBinder before any
                    // object of it is created.
                    binaryFormatter.Binder = new PersonListBinder();

                    //DeSerialize the Binary Format List(Person)
                    peoples = (List<Person>)binaryFormatter.Deserialize(fileStream);

                   

                }
                catch (SerializationException e)
                {
                    Console.WriteLine("Exception: " + e.Message);
                }

            }
        }
        /*Function prints the details of the person*/
        private static void PrintPersonDetails(Person p)
        {
                Console.WriteLine("\nName: " + p.Name);
                Console.WriteLine("\nPhone No: " + p.PhoneNo);
                Console.WriteLine();
        }

        /*Function lists all persons */
        private static void ListPeoples()
        {
            foreach (var person in peoples)
            {
                PrintPersonDetails(person);
            }
        }

        /*Binder that only lets the stored contact list types be deserialized */
        private sealed class PersonListBinder : SerializationBinder
        {
            /// <summary>
            /// The list, its elements and backing array, plus the phone-number type and the uint[]
            /// it brings along.
            /// </summary>
            private static readonly Type[] allowedTypes =
            {
                typeof(List<Person>), typeof(Person), typeof(Person[]), typeof(BigInteger), typeof(uint[])
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // An unresolvable name gives null and is rejected along with any type not in
                // allowedTypes; the exception reaches DeSerializeData's catch.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !allowedTypes.Contains(type))
                {
                    throw new SerializationException("Unexpected type: " + typeName);
                }
                return type;
            }
        }


    }
}
