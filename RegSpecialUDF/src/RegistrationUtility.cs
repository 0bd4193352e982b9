/*
 * Registers the DLL that sits beside the executable with COM, and reports in a message box when
 * registration fails or throws.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RegSpecialUDF
{
    class RegistrationUtility
    {
        static void Main(string[] args)
        {
            initializeSpecialUDF();
        }

        static void initializeSpecialUDF()
        {
            // The path is built from the application base directory, not the working directory, so
            // the DLL is found wherever the program is started from.
            string specialUDFLocation = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PelvoDor.dll");
            try
            {
                RegistrationServices regServices = new RegistrationServices();
                Assembly specialUDFAssembly = System.Reflection.Assembly.LoadFile(specialUDFLocation);
                // SetCodeBase writes the file path into the registration so COM can locate the
                // assembly by that path. A false result means no types were registered.
                if (!regServices.RegisterAssembly(specialUDFAssembly, AssemblyRegistrationFlags.SetCodeBase))
                {
                    System.Windows.Forms.MessageBox.Show("Could not register assembly: " + specialUDFLocation);
                }
            }
            catch (System.Exception e)
            {
                // Load failures and registration exceptions both end here.
                System.Windows.Forms.MessageBox.Show("Could not load PelvoDor" + e.Message);
            }
        }
    }
}
