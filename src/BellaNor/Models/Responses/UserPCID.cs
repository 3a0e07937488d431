/*
 * Builds a machine fingerprint. The constructor stores the given email and key, then queries WMI
 * for processor, baseboard and operating-system properties and copies them into the public
 * properties. It appends the email and those values to one string and hashes that string with
 * SHA-256 into Hash. Key is stored but takes no part in the hash.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;
using System.Security.Cryptography;
using BellaNor.Models.Responses;

namespace BellaNor.Models.Responses
{
    public sealed class UserPCID
    {
        public UserPCID(string email = "qq@qq.qq", string key = "1234")
        {
            // Collects the email and then each queried value in a fixed order; that order decides
            // the hash, so reordering the appends changes every Hash produced.
            StringBuilder combined = new StringBuilder();
            Email = email;
            Key = key;
            combined.Append(email);

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_Processor");
            // On a machine with several Win32_Processor instances, the properties keep the last
            // instance's values, while combined receives the values of all of them.
            foreach (ManagementObject share in searcher.Get())
            {
                NumberOfCores = (uint)share["NumberOfCores"];
                ProcessorId = (string)share["ProcessorId"];
                Name = (string)share["Name"];
                SocketDesignation = (string)share["SocketDesignation"];
                combined.Append(share["NumberOfCores"]);
                combined.Append(share["ProcessorId"]);
                combined.Append(share["Name"]);
                combined.Append(share["SocketDesignation"]);
                Console.WriteLine(share["ProcessorId"]);
                Console.WriteLine(share["Name"]);
                Console.WriteLine(share["SocketDesignation"]);
            }

            searcher = new ManagementObjectSearcher("Select * From Win32_BaseBoard");
            foreach (ManagementObject share in searcher.Get())
            {
                BManufacturer = (string)share["Manufacturer"];
                BName = (string)share["Name"];
                BVersion = (string)share["Version"];
                combined.Append(share["Manufacturer"]);
                combined.Append(share["Name"]);
                combined.Append(share["Version"]);
                Console.WriteLine(share["Manufacturer"]);
                Console.WriteLine(share["Name"]);
                Console.WriteLine(share["Version"]);
            }
            searcher = new ManagementObjectSearcher("Select * From Win32_OperatingSystem");
            foreach (ManagementObject share in searcher.Get())
            {
                Product = (string)share["Caption"];
                combined.Append(share["Caption"]);
                Console.WriteLine(share["Caption"]);
            }

            // ASCII encoding turns any non-ASCII character into '?', so two strings that differ
            // only in such characters give the same hash.
            byte[] data = Encoding.ASCII.GetBytes(combined.ToString());
            using (SHA256 shaM = SHA256.Create())
            {
                var hash = shaM.ComputeHash(data);
                // BitConverter.ToString writes the 32 hash bytes as uppercase hex pairs joined by
                // hyphens, giving a 95-character string.
                Hash = BitConverter.ToString(hash);
            }
        }

        public uint NumberOfCores { get; set; }
        public string ProcessorId { get; set; }
        public string Name { get; set; }
        public string SocketDesignation { get; set; }
        public string BManufacturer { get; set; }
        public string BName { get; set; }
        public string BVersion { get; set; }
        public string Product { get; set; }
        public string Email { get; set; }
        public string Key { get; set; }
        public string Hash { get; set; }

    }
}
