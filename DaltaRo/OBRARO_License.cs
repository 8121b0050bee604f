/*
 * Holds licence details given by the caller plus the machine name, processor identifier and user
 * name read from the environment at construction; Encryptor and Web read these public fields.
 */
using System;

namespace DaltaRo
{
    public class OBRARO_License
    {
        public string key = "";
        public string email = "";
        public string first = "";
        public string last = "";
        public string product = "";
        public string processor = "";
        public string username = "";
        public string computer = "";

        public OBRARO_License(string Key, string Email, string First, string Last, string Product)
        {
            key = Key;
            email = Email;
            first = First;
            last = Last;
            product = Product;

            computer = System.Environment.MachineName.ToString();
            // Read at machine scope; if the variable is unset this is null, replacing the
            // empty-string default.
            processor = System.Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER", System.EnvironmentVariableTarget.Machine);
            username = System.Environment.UserName.ToString();
        }
    }
}
