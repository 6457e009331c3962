using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BlockRunner
{
    /// <summary>
    /// Does the controller runtime's part for one block call: loads the block library, finds the
    /// block, builds Obji as [state folder, task name, instance name, inputs...], calls it and
    /// prints each entry of Objo on its own line.
    /// Usage: BlockRunner library class method stateFolder task instance [inputs...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 6)
            {
                Console.Error.WriteLine("usage: BlockRunner library class method stateFolder task instance [inputs...]");
                return 2;
            }
            // The runtime hands the blocks an absolute state folder; under Mono a relative one
            // joined with the blocks' backslashes is not found again by File.Exists.
            args[3] = Path.GetFullPath(args[3]);
            Directory.CreateDirectory(args[3]);
            List<object> Objo = Run(args[0], args[1], args[2], args.Skip(3).ToArray());
            foreach (object o in Objo)
                Console.WriteLine(o);
            return 0;
        }

        /// <summary>Calls one block; header is [state folder, task, instance, inputs...].</summary>
        public static List<object> Run(string library, string className, string method, params string[] header)
        {
            string path = File.Exists(library) ? library
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, library + ".dll");
            Assembly asm = Assembly.LoadFrom(path);
            Type type = asm.GetTypes().First(t => t.Name == className || t.FullName == className);
            MethodInfo block = type.GetMethod(method, BindingFlags.Public | BindingFlags.Static);
            if (block == null)
                throw new MissingMethodException(type.FullName, method);
            // The runtime hands booleans over as bool; everything else goes in as text.
            List<object> Obji = header.Select(a => bool.TryParse(a, out bool b) ? (object)b : a).ToList();
            object[] call = { Obji, new List<object>() };
            try
            {
                block.Invoke(null, call);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            return (List<object>)call[1];
        }
    }
}
