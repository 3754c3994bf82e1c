// Заменитель API плагинов iikoFront (Resto.Front.Api), который дает только хост: члены, что вызывает плагин.
using System;

using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api
{
    /// <summary>
    ///     Плагин, который загружает iikoFront.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>
    ///     Контекст плагина; его заполняет хост.
    /// </summary>
    public static class PluginContext
    {
        /// <summary>
        ///     Лог iiko.
        /// </summary>
        public static ILog Log { get; set; }

        /// <summary>
        ///     Операции хоста.
        /// </summary>
        public static IOperationService Operations { get; set; }
    }

    /// <summary>
    ///     Лог iiko.
    /// </summary>
    public interface ILog
    {
        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Error(string message, Exception exception);
    }

    /// <summary>
    ///     Операции хоста.
    /// </summary>
    public interface IOperationService
    {
        ITerminal GetHostTerminal();

        ITerminalsGroup GetHostTerminalsGroup();

        IRestaurant GetHostRestaurant();
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    ///     ID модуля лицензии плагина; лицензию проверяет хост.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        /// <inheritdoc />
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Data.Organization
{
    /// <summary>
    ///     Терминал.
    /// </summary>
    public interface ITerminal
    {
        Guid Id { get; }

        string Name { get; }
    }

    /// <summary>
    ///     Группа терминалов.
    /// </summary>
    public interface ITerminalsGroup
    {
        Guid Id { get; }

        string Name { get; }
    }

    /// <summary>
    ///     Ресторан.
    /// </summary>
    public interface IRestaurant
    {
        string Name { get; }

        string DepartmentCode { get; }

        string CompanyName { get; }

        Guid DepartmentId { get; }
    }
}
