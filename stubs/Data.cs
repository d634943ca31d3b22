// Stand-in for the generator's web runtime: data stores and cursors, handing on to Microsoft.Data.Sqlite.
// A __default helper of a program defines its cursors; DataStoreProvider runs them on the context's data store.
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using Microsoft.Data.Sqlite;

namespace GeneXus.Data
{
    public interface IGxDataStore
    {
        SqliteConnection Connection { get; }
        void Close();
    }

    public class GxDataStore : IGxDataStore
    {
        public GxDataStore(String path)
        {
            this.path = path;
        }

        public SqliteConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    connection = new SqliteConnection("Data Source=" + path);
                    connection.Open();
                }
                return connection;
            }
        }

        public void Close()
        {
            connection?.Dispose();
            connection = null;
        }

        readonly String path;
        SqliteConnection connection;
    }

    public static class DataStoreUtil
    {
        // Both data stores are the one SQLite file that the context opens on demand.
        public static void LoadDataStores(IGxContext context)
        {
            context.GetDataStore("Default");
            context.GetDataStore("AFPrivado");
        }
    }
}

namespace GeneXus.Data.NTier
{
    public enum GXType { NVarChar }

    public class ParDef
    {
        /// <summary>
        /// Only the name is kept here; type, length and decimals are ignored, while the GeneXus
        /// runtime uses them to type each parameter.
        /// </summary>
        public ParDef(String name, GXType type, int length, int decimals)
        {
            Name = name;
        }

        public readonly String Name;
    }

    public class CursorDef
    {
        public CursorDef(String name, String stmt, Object[] parms)
        {
            Stmt = stmt;
            Parms = parms;
        }

        public readonly String Stmt;
        public readonly Object[] Parms;
    }

    public abstract class Cursor
    {
        protected Cursor(CursorDef def)
        {
            Def = def;
        }

        public readonly CursorDef Def;
    }

    public class ForEachCursor : Cursor
    {
        public ForEachCursor(CursorDef def) : base(def) { }
    }

    public class UpdateCursor : Cursor
    {
        public UpdateCursor(CursorDef def) : base(def) { }
    }

    public interface IFieldGetter
    {
        String getVarchar(int column);
    }

    public interface IDataStoreHelper
    {
        Cursor[] getCursors();
        void getResults(int cursor, IFieldGetter rslt, Object[] buf);
    }

    public interface IDataStoreProvider
    {
        void execute(int cursor, Object[] parms);
        int getStatus(int cursor);
        void readNext(int cursor);
        void close(int cursor);
    }

    public class DataStoreProvider : IDataStoreProvider, IFieldGetter
    {
        public DataStoreProvider(IGxContext context, IDataStoreHelper helper, Object[][] buffers)
        {
            this.context = context;
            this.helper = helper;
            this.buffers = buffers;
            cursors = helper.getCursors();
            readers = new SqliteDataReader[cursors.Length];
            status = new int[cursors.Length];
        }

        // A for-each cursor reads its first row into the buffers (status 101 when there is none);
        // an update cursor runs its statement.
        public void execute(int cursor, Object[] parms)
        {
            close(cursor);
            SqliteCommand command = context.GetDataStore("Default").Connection.CreateCommand();
            command.CommandText = cursors[cursor].Def.Stmt;
            for (int i = 0; i < parms.Length; i++)
            {
                command.Parameters.AddWithValue(((ParDef)cursors[cursor].Def.Parms[i]).Name, parms[i]);
            }
            if (cursors[cursor] is UpdateCursor)
            {
                command.ExecuteNonQuery();
                status[cursor] = 0;
                return;
            }
            readers[cursor] = command.ExecuteReader();
            readNext(cursor);
        }

        public void readNext(int cursor)
        {
            current = readers[cursor];
            status[cursor] = current.Read() ? 0 : 101;
            if (status[cursor] == 0)
            {
                helper.getResults(cursor, this, buffers[cursor]);
            }
        }

        public int getStatus(int cursor) => status[cursor];

        public void close(int cursor)
        {
            readers[cursor]?.Dispose();
            readers[cursor] = null;
        }

        public String getVarchar(int column) => current.IsDBNull(column - 1) ? "" : current.GetString(column - 1);

        readonly IGxContext context;
        readonly IDataStoreHelper helper;
        readonly Object[][] buffers;
        readonly Cursor[] cursors;
        readonly SqliteDataReader[] readers;
        readonly int[] status;
        SqliteDataReader current;
    }
}
