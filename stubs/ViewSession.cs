// Заменитель Awesome.Iiko.ViewSession, которая запускает окна плагина внутри iikoFront; здесь окон нет.
namespace Awesome.Iiko.ViewSession
{
    /// <summary>
    ///     Сессия окон плагина.
    /// </summary>
    public static class ViewSession
    {
        /// <summary>
        ///     Запускает сессию.
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        ///     Останавливает сессию.
        /// </summary>
        public static void Shutdown()
        {
        }
    }
}
