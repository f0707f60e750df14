using JetBrains.Annotations;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    ///     Pagination style manager
    /// </summary>
    public class PaginationMgr
    {
        /// <summary>
        /// Indexed by the integer value of Pagination.Style, so entry order must match the enum
        /// order: None, Text, Image, ImageAndText.
        /// </summary>
        private readonly IPagination[] _paginations;

        /// <summary>
        ///     Current pagination style
        /// </summary>
        public IPagination Cur { get; private set; }

        /// <summary>
        ///     Constructor method
        /// </summary>
        /// <param name="proxy">pagination component</param>
        public PaginationMgr([NotNull] IPagination proxy)
        {
            _paginations = new IPagination[]
            {
                new NonePagination(), new TextPagination(proxy), new ImageOldPagination(proxy),
                new ImageAndTextPagination(proxy)
            };
        }

        /// <summary>
        ///     Switching pagination style
        /// </summary>
        public void SetStyle(GameObject owner, Pagination.Style style)
        {
            // Exit the old style before entering the new one, so only one style is active at a
            // time; on the first call Cur is null and nothing exits.
            if (Cur != null)
                Cur.Exit();
            // A style value outside the array range throws IndexOutOfRangeException after the old
            // style has already exited.
            Cur = _paginations[(int) style];
            if (Cur != null)
                Cur.Enter(owner);
        }
    }
}
