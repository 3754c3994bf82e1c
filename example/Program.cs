using System;

using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;

namespace Example
{
    /// <summary>
    ///     Хост вместо iikoFront: отдает плагину лог и терминал, загружает его и выгружает в конце ввода.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The plugin already logs and reads the terminal while it is being constructed, so both
        /// host services must be set before it is created.
        /// </summary>
        public static void Main(string[] args)
        {
            var host = new Host(args);
            PluginContext.Log = host;
            PluginContext.Operations = host;

            using (new Plugin.EntryPoint())
            {
                // Blocks until standard input ends; leaving the using block then disposes the
                // plugin, which unloads it.
                Console.In.ReadToEnd();
            }
        }
    }

    /// <summary>
    ///     Хост: лог в стандартный вывод; терминал, группа терминалов и ресторан, названные аргументами по порядку.
    /// </summary>
    public sealed class Host : ILog, IOperationService
    {
        private readonly string[] _names;

        public Host(string[] names)
        {
            _names = names;
        }

        public void Info(string message) => Console.WriteLine($"INFO {message}");

        public void Warn(string message) => Console.WriteLine($"WARN {message}");

        public void Error(string message) => Console.WriteLine($"ERROR {message}");

        public void Error(string message, Exception exception) => Console.WriteLine($"ERROR {message}\n{exception}");

        public ITerminal GetHostTerminal() => Named(0);

        public ITerminalsGroup GetHostTerminalsGroup() => Named(1);

        public IRestaurant GetHostRestaurant() => Named(2);

        /// <summary>
        /// A missing argument gives null instead of throwing, so running with no arguments makes
        /// all three getters return null.
        /// </summary>
        private Named Named(int index) => index < _names.Length ? new Named(_names[index]) : null;
    }

    /// <summary>
    ///     Терминал, группа или ресторан с именем.
    /// </summary>
    public sealed class Named : ITerminal, ITerminalsGroup, IRestaurant
    {
        public Named(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Every call to Named creates a new instance, so repeated getter calls return different
        /// Ids and never share one.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        public Guid DepartmentId => Id;

        public string DepartmentCode => null;

        public string CompanyName => null;
    }
}
