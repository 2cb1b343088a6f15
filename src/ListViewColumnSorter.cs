using System;
using System.Collections;
using System.Windows.Forms;

namespace FENVERIA {
    /// Class for sorting column elements.
    /// Found as an example of good implementation:
    /// http://support.microsoft.com/kb/319401/EN-US
    public class ListViewColumnSorter : IComparer {
        /// Specifies the column to be sorted
        private Int32 sortColumn;
        /// Specifies the order in which to sort (i.e. 'Ascending').
        private SortOrder sortOrder;
        /// Case insensitive comparer object
        private CaseInsensitiveComparer objectComparer;

        /// Initializes a column sorter for screens where columns can be sorted.
        public ListViewColumnSorter() {
            // Initialize the column to '0'.
            sortColumn = 0;

            // Initialize the sort order to 'none'.
            sortOrder = SortOrder.None;

            // Initialize the CaseInsensitiveComparer.
            objectComparer = new CaseInsensitiveComparer();
        }

        /// This method is inherited from the IComparer interface. It compares the two objects passed using a case insensitive comparison.
        public Int32 Compare(Object a, Object b) {
            // Cast the objects to be compared to ListViewItem objects.
            String textA = ((ListViewItem)a).SubItems[sortColumn].Text;
            // Column 0 and column 3 text goes through Int32.Parse, so a non-numeric cell throws
            // out of the sort instead of comparing as unequal.
            String textB = ((ListViewItem)b).SubItems[sortColumn].Text;

            Int32 compareResult = 0;

            if (sortOrder != SortOrder.None) {
                if (sortColumn == 0) {
                    // Number in all cases
                    Int32 aNum = Int32.Parse(textA);
                    Int32 bNum = Int32.Parse(textB);
                    compareResult = aNum == bNum ? 0
                            : aNum < bNum ? -1 : 1;
                } else if (sortColumn == 1) {
                    // Latitudes
                    Position posA;
                    // The latitude is paired with a dummy longitude so Position.TryParse sees a
                    // full "lat;lng" pair; an unparsable cell makes the pair compare equal.
                    if (!Position.TryParse(textA + ";0.0", out posA))
                        return 0;
                    Position posB;
                    if (!Position.TryParse(textB + ";0.0", out posB))
                        return 0;

                    Double pA = posA.LatDeg();
                    Double pB = posB.LatDeg();

                    compareResult = pA == pB ? 0
                            : pA < pB ? -1 : 1;
                } else if (sortColumn == 2) {
                    // Longitudes
                    Position posA;
                    // The dummy latitude comes first here because the cell holds the longitude
                    // half of the pair.
                    if (!Position.TryParse("0.0;" + textA, out posA))
                        return 0;
                    Position posB;
                    if (!Position.TryParse("0.0;" + textB, out posB))
                        return 0;

                    Double pA = posA.LngDeg();
                    Double pB = posB.LngDeg();

                    compareResult = pA == pB ? 0
                            : pA < pB ? -1 : 1;
                } else if (sortColumn == 3) {
                    // Number in all cases
                    Int32 aNum = Int32.Parse(textA);
                    Int32 bNum = Int32.Parse(textB);
                    compareResult = aNum == bNum ? 0
                            : aNum < bNum ? -1 : 1;
                } else if (sortColumn == 4 || sortColumn == 5) {
                    // Sorting by device name and rate
                    textA = ((ListViewItem)a).SubItems[4].Text
                            + ((ListViewItem)a).SubItems[5].Text;
                    // Columns 4 and 5 are joined into one key, so sorting on either one orders by
                    // name and then rate together.
                    textB = ((ListViewItem)b).SubItems[4].Text
                            + ((ListViewItem)b).SubItems[5].Text;

                    // Compared case-insensitively, so names differing only in letter case sort as
                    // equal.
                    compareResult = objectComparer.Compare(textA, textB);
                }
            }
            // Calculate correct return value based on object comparison
            if (sortOrder == SortOrder.Ascending) {
                // Ascending sort is selected, return normal result of compare
                // operation
                return compareResult;
            } else if (sortOrder == SortOrder.Descending) {
                // Descending sort is selected, return negative result of compare
                // operation
                return -compareResult;
            }
            // With SortOrder.None every pair compares equal, which leaves the list order up to the
            // ListView.
            return 0;
        }

        /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
        public Int32 SortColumn {
            set {
                // No range check here; a column index past the item's subitems throws when Compare
                // runs.
                sortColumn = value;
            }

            get {
                return sortColumn;
            }
        }

        /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        public SortOrder Order {
            set {
                sortOrder = value;
            }

            get {
                return sortOrder;
            }
        }
    }
}
