/*
 * Runs SQL text or stored procedures against an OleDb data source and returns the result as a row
 * count, a single value, a forward-only reader or a filled DataSet. Each method opens its own
 * connection from the given connection string, builds a command of the given type, attaches any
 * parameters in array order, and runs it. No state is shared between calls. ExecuteNonQuery,
 * ExecuteScalar and FillDataSet close the connection in a finally block before returning.
 * ExecuteReader leaves it open for the reader it returns.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace QUANODEX.DataAdapter
{
	/// <summary>
	/// The SqlHelper class is intended to encapsulate common uses of OleDb.
	/// </summary>
	public class SqlHelper
    {
       /// <summary>
       /// Returns the provider's affected-row count as is. The -1 start value is not returned when
       /// the command fails, because the exception is rethrown.
       /// </summary>
       public static int ExecuteNonQuery(string query, string strConnectionString, CommandType type,params OleDbParameter[] parameters)
       {
           OleDbConnection objConn=null;
           int val=-1;
           try
           {
               objConn = new OleDbConnection(strConnectionString);
               OleDbCommand objCommand = new OleDbCommand(query, objConn);
               objCommand.CommandType = type;

               // An explicit null for the params array skips binding. Parameters are added in
               // array order, which matters because OleDb matches positional placeholders by order
               // rather than by name.
               if (parameters != null)
               {
                   for (int i = 0; i <= parameters.Length - 1; i++)
                   {
                       objCommand.Parameters.Add(parameters[i]);
                   }
               }
               objConn.Open();
               val=objCommand.ExecuteNonQuery();
           }
           catch(Exception ex)
           {
               throw ex;
           }
           finally 
           {
               // The state check skips Close when the connection was never created or Open failed.
               if (objConn != null && objConn.State==ConnectionState.Open)
                   objConn.Close();
           }
           return val;
       }


        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows.
        /// </summary>
        public static object ExecuteScalar(string query, string strConnectionString, CommandType type, params OleDbParameter[] parameters)
        {
            OleDbConnection objConn = null;
            object val = null;
            try
            {
                objConn = new OleDbConnection(strConnectionString);
                OleDbCommand objCommand = new OleDbCommand(query, objConn);
                objCommand.CommandType = type;

                if (parameters != null)
                {
                    for (int i = 0; i <= parameters.Length - 1; i++)
                    {
                        objCommand.Parameters.Add(parameters[i]);
                    }
                }
                objConn.Open();
                val =  objCommand.ExecuteScalar();
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally 
            {
                if (objConn != null && objConn.State==ConnectionState.Open)
                    objConn.Close();
            }
            return val;
        }
        /// <summary>
        /// On success the connection is not closed here. CommandBehavior.CloseConnection hands it
        /// to the reader, so the caller must close or dispose the reader to release it.
        /// </summary>
        public static OleDbDataReader ExecuteReader(string query, string strConnectionString, CommandType type, params OleDbParameter[] parameters)
        {
            OleDbConnection objConn = null;
            try
            {
                objConn = new OleDbConnection(strConnectionString);
                OleDbCommand objCommand = new OleDbCommand(query, objConn);
                objCommand.CommandType = type;

                if (parameters != null)
                {
                    for (int i = 0; i <= parameters.Length - 1; i++)
                    {
                        objCommand.Parameters.Add(parameters[i]);
                    }
                }
                objConn.Open();
                return objCommand.ExecuteReader( CommandBehavior.CloseConnection);
            }
            catch(Exception ex)
            {
                // On failure no reader exists to own the connection, so it is closed here before
                // rethrowing.
                if (objConn != null && objConn.State == ConnectionState.Open)
                    objConn.Close();
                throw ex;
            }
        }

        /// <summary>
        /// Opening the connection before Fill means the adapter leaves it open afterwards, so the
        /// finally block closes it. Each result set becomes one DataTable in the returned DataSet.
        /// </summary>
        public static DataSet FillDataSet(string query, string strConnectionString, CommandType type, params OleDbParameter[] parameters)
        {
            OleDbConnection objConn = null;
            DataSet objDs = new DataSet();
            try
            {                
                objConn = new OleDbConnection(strConnectionString);
                OleDbCommand objCommand = new OleDbCommand(query, objConn);
                objCommand.CommandType = type;

                if (parameters != null)
                {
                    for (int i = 0; i <= parameters.Length - 1; i++)
                    {
                        objCommand.Parameters.Add(parameters[i]);
                    }
                }
                objConn.Open();
                OleDbDataAdapter objAdap = new OleDbDataAdapter();
                objAdap.SelectCommand = objCommand;
                objAdap.Fill(objDs);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally 
            {
                if (objConn != null && objConn.State==ConnectionState.Open)
                    objConn.Close();
            }
            return objDs;
        }
    }
}
