/*
 * Hands the plugin its host services through the static PluginContext slots. Both slots must be
 * filled before EntryPoint is built, because starting the plugin already uses them. The console
 * arguments supply the names the host reports.
 */
using System;
using System.Linq;
using Plugin;
using Resto.Front.Api;

namespace Host
{
    // Does iikoFront's part: gives the plugin a log and the host's terminal, group and restaurant, creates it, waits for Enter, disposes it.
    public class Program : ILog, IOperationService
    {
        /// <summary>
        /// The arguments are positional: 0 is the terminal, 1 the group, 2 the restaurant name, 3
        /// the department code and 4 the company name.
        /// </summary>
        private readonly string[] _args;

        private Program(string[] args)
        {
            _args = args;
        }

        public static void Main(string[] args)
        {
            var host = new Program(args);
            PluginContext.Log = host;
            PluginContext.Operations = host;
            var plugin = new EntryPoint();
            // Blocks until Enter is pressed, or input ends, while the plugin runs; Dispose then
            // stops it.
            Console.ReadLine();
            plugin.Dispose();
        }

        public void Error(string message, Exception exception)
        {
            Console.WriteLine($"Error {message} {exception}");
        }

        public void Error(string message)
        {
            Console.WriteLine($"Error {message}");
        }

        public void Info(string message)
        {
            Console.WriteLine($"Info {message}");
        }

        public void Warn(string message)
        {
            Console.WriteLine($"Warn {message}");
        }

        public Terminal GetHostTerminal()
        {
            // ElementAtOrDefault yields null for a missing argument, so with no arguments every
            // name is null; each call makes a fresh Id.
            return new Terminal { Id = Guid.NewGuid(), Name = _args.ElementAtOrDefault(0) };
        }

        public TerminalsGroup GetHostTerminalsGroup()
        {
            return new TerminalsGroup { Id = Guid.NewGuid(), Name = _args.ElementAtOrDefault(1) };
        }

        public Restaurant GetHostRestaurant()
        {
            return new Restaurant
            {
                Name = _args.ElementAtOrDefault(2),
                DepartmentCode = _args.ElementAtOrDefault(3),
                CompanyName = _args.ElementAtOrDefault(4),
                DepartmentId = Guid.NewGuid()
            };
        }
    }
}
