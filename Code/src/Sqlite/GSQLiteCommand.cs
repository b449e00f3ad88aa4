/*
 * Wraps one SQLite command object so callers set its SQL text and bind named parameters through
 * this class, then reach the underlying SQLiteCommand for anything else, such as its connection
 * and execution.
 */
using System;
using System.Data.SQLite;

namespace Code.Sqlite
{
    public sealed class GSQLiteCommand
    {
        /// <summary>
        /// Each wrapper creates its own command, and the getter returns that same instance every
        /// time.
        /// </summary>
        private SQLiteCommand m_SQLiteCommand = new SQLiteCommand();

        public SQLiteCommand SQLiteCommand
        {
            get
            {
                return m_SQLiteCommand;
            }
        }

        public String GCommandText
        {
            get
            {
                return SQLiteCommand.CommandText;
            }
            set
            {
                SQLiteCommand.CommandText = value;
            }
        }
        /// <summary>
        /// 参数限制
        /// </summary>
        public void ParametersAddWithValue(string param,object obj)
        {
            // The name should match a placeholder in GCommandText, e.g. @id, so the value is bound
            // as a parameter instead of being pasted into SQL text.
            SQLiteCommand.Parameters.AddWithValue(param, obj);
        }
        
    }
}
