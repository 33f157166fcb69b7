// Stand-in for the maker's ExcelAddress: an A1-style range address on a book's sheet, and its offsets.
using System.Globalization;

namespace Talrotro.Util
{
    public class ExcelAddress
    {
        public ExcelAddress(string book, string sheet, string column, string row, string column2, string row2)
        {
            Book = book;
            Sheet = sheet;
            Column = column;
            Row = row;
            Column2 = column2;
            Row2 = row2;
        }

        public string Book { get; private set; }

        public string Sheet { get; private set; }

        /// <summary>Column letters of the top-left corner ("A", "AB").</summary>
        public string Column { get; private set; }

        /// <summary>Row number of the top-left corner, counted from 1 ("1").</summary>
        public string Row { get; private set; }

        public string Column2 { get; private set; }

        public string Row2 { get; private set; }

        /// <summary>Zero-based column of the top-left corner: A is 0.</summary>
        public int ColumnNum
        {
            get { return ColumnToNum(Column); }
        }

        /// <summary>Zero-based row of the top-left corner: row 1 is 0.</summary>
        public int RowNum
        {
            get { return RowToNum(Row); }
        }

        public int Column2Num
        {
            get { return ColumnToNum(Column2); }
        }

        public int Row2Num
        {
            get { return RowToNum(Row2); }
        }

        /// <summary>The same range moved right by <paramref name="columns"/> and down by <paramref name="rows"/>.</summary>
        public ExcelAddress OffsetBy(int columns, int rows)
        {
            return new ExcelAddress(Book, Sheet,
                NumToColumn(ColumnNum + columns), NumToRow(RowNum + rows),
                NumToColumn(Column2Num + columns), NumToRow(Row2Num + rows));
        }

        private static int ColumnToNum(string column)
        {
            int n = 0;
            foreach (char c in column.ToUpperInvariant())
                n = n * 26 + (c - 'A' + 1);
            return n - 1;
        }

        private static string NumToColumn(int num)
        {
            string letters = string.Empty;
            for (int n = num + 1; n > 0; n = (n - 1) / 26)
                letters = (char)('A' + (n - 1) % 26) + letters;
            return letters;
        }

        private static int RowToNum(string row)
        {
            return int.Parse(row, CultureInfo.InvariantCulture) - 1;
        }

        private static string NumToRow(int num)
        {
            return (num + 1).ToString(CultureInfo.InvariantCulture);
        }
    }
}
