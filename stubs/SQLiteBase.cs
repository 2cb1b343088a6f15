// Stand-in for the SQLiteWrapper library (SQLiteBase), which no package registry serves. It calls
// the machine's native SQLite: sqlite3.dll on Windows (loaded by Program), libsqlite3.so.0 under
// Mono through the dllmap in the program's app.config.
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;

namespace SQLiteWrapper
{
  public class SQLiteBase
  {
    private const int SQLITE_OK = 0;
    private const int SQLITE_ROW = 100;
    private const int SQLITE_INTEGER = 1;
    private const int SQLITE_FLOAT = 2;
    private const int SQLITE_BLOB = 4;
    private const int SQLITE_NULL = 5;

    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern int sqlite3_open_v2( byte[] filename, out IntPtr db, int flags, IntPtr vfs );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern int sqlite3_close( IntPtr db );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern int sqlite3_prepare_v2( IntPtr db, byte[] sql, int nBytes, out IntPtr stmt, IntPtr tail );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern int sqlite3_step( IntPtr stmt );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern int sqlite3_finalize( IntPtr stmt );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern int sqlite3_column_count( IntPtr stmt );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern IntPtr sqlite3_column_name( IntPtr stmt, int col );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern IntPtr sqlite3_column_decltype( IntPtr stmt, int col );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern int sqlite3_column_type( IntPtr stmt, int col );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern long sqlite3_column_int64( IntPtr stmt, int col );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern double sqlite3_column_double( IntPtr stmt, int col );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern IntPtr sqlite3_column_text( IntPtr stmt, int col );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern IntPtr sqlite3_column_blob( IntPtr stmt, int col );
    [DllImport( "sqlite3", CallingConvention = CallingConvention.Cdecl )]
    private static extern int sqlite3_column_bytes( IntPtr stmt, int col );

    private IntPtr db = IntPtr.Zero;

    /// <summary>
    /// Opens the database file read/write.
    /// </summary>
    public SQLiteBase( string dbFile )
    {
      IntPtr handle;
      // SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE
      if( sqlite3_open_v2( Utf8( dbFile ), out handle, 0x02 | 0x04, IntPtr.Zero ) == SQLITE_OK )
        db = handle;
      else if( handle != IntPtr.Zero )
        sqlite3_close( handle );
    }

    /// <summary>
    /// Runs a query; the columns carry the declared types (INT: Int32, BIGINT: Int64,
    /// FLOAT: Single, REAL/DOUBLE: Double, else by the stored value). Null on failure.
    /// </summary>
    public DataTable ExecuteQuery( string sql )
    {
      IntPtr stmt;
      if( db == IntPtr.Zero || sqlite3_prepare_v2( db, Utf8( sql ), -1, out stmt, IntPtr.Zero ) != SQLITE_OK )
        return null;
      try
      {
        DataTable dt = new DataTable();
        int cols = sqlite3_column_count( stmt );
        int rc;
        while( ( rc = sqlite3_step( stmt ) ) == SQLITE_ROW )
        {
          if( dt.Columns.Count == 0 )
            for( int i = 0; i < cols; i++ )
              dt.Columns.Add( Str( sqlite3_column_name( stmt, i ) ), ColumnType( stmt, i ) );
          DataRow row = dt.NewRow();
          for( int i = 0; i < cols; i++ )
            row[i] = Value( stmt, i, dt.Columns[i].DataType );
          dt.Rows.Add( row );
        }
        if( rc != 101 ) // SQLITE_DONE
          return null;
        return dt;
      }
      finally
      {
        sqlite3_finalize( stmt );
      }
    }

    public void CloseDatabase()
    {
      if( db != IntPtr.Zero )
        sqlite3_close( db );
      db = IntPtr.Zero;
    }

    private static Type ColumnType( IntPtr stmt, int col )
    {
      string decl = ( Str( sqlite3_column_decltype( stmt, col ) ) ?? "" ).ToUpperInvariant();
      if( decl.Contains( "BIGINT" ) ) return typeof( long );
      if( decl.Contains( "INT" ) ) return typeof( int );
      if( decl.Contains( "FLOAT" ) ) return typeof( float );
      if( decl.Contains( "REAL" ) || decl.Contains( "DOUBLE" ) ) return typeof( double );
      if( decl.Contains( "CHAR" ) || decl.Contains( "TEXT" ) || decl.Contains( "CLOB" ) ) return typeof( string );
      switch( sqlite3_column_type( stmt, col ) )
      {
        case SQLITE_INTEGER: return typeof( long );
        case SQLITE_FLOAT: return typeof( double );
        case SQLITE_BLOB: return typeof( byte[] );
        default: return typeof( string );
      }
    }

    private static object Value( IntPtr stmt, int col, Type type )
    {
      if( sqlite3_column_type( stmt, col ) == SQLITE_NULL )
        return DBNull.Value;
      if( type == typeof( byte[] ) )
      {
        byte[] b = new byte[sqlite3_column_bytes( stmt, col )];
        if( b.Length > 0 )
          Marshal.Copy( sqlite3_column_blob( stmt, col ), b, 0, b.Length );
        return b;
      }
      if( type == typeof( string ) )
        return Str( sqlite3_column_text( stmt, col ) );
      if( type == typeof( float ) || type == typeof( double ) )
        return Convert.ChangeType( sqlite3_column_double( stmt, col ), type );
      long v = sqlite3_column_int64( stmt, col );
      return ( type == typeof( int ) ) ? (object)unchecked( (int)v ) : v;
    }

    private static byte[] Utf8( string s )
    {
      return Encoding.UTF8.GetBytes( s + "\0" );
    }

    private static string Str( IntPtr p )
    {
      if( p == IntPtr.Zero )
        return null;
      int len = 0;
      while( Marshal.ReadByte( p, len ) != 0 )
        len++;
      byte[] b = new byte[len];
      Marshal.Copy( p, b, 0, len );
      return Encoding.UTF8.GetString( b );
    }
  }
}
