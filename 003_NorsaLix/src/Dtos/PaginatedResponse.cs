/*
 * Wraps one page of items of any type together with its paging counters: page number, page size,
 * page count and total item count.
 */
namespace NorsaLix.Dtos
{
    public class PaginatedResponse<T>
    {
        public IEnumerable<T> Items { get; set; } = null!;
        public Paging Paging { get; set; } = null!;
    }

    public class Paging
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public int PageCount { get; set; }
        public int TotalItemCount { get; set; }
    }
}
