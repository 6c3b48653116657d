/*
 * Declares a data-access contract with stored-procedure calls, batched add, delete and update
 * statements reporting success as a bool, and queries returning DataSets.
 */
using System.Collections;
using System.Data;
namespace valvovo
{
    public interface IDbSql
    {
        DataTable CallProc(string strProcName, string[] strParameter);

        bool Add(ArrayList SQLStringList);

        bool Add(Hashtable SQLStringList);

        bool Del(ArrayList SQLStringList);

        bool Del(Hashtable SQLStringList);

        bool UpDate(ArrayList SQLStringList);

        bool UpDate(Hashtable SQLStringList);

        /// <summary>
        /// The parameter type comes from System.Data.SqlClient, so this overload ties
        /// implementations to SQL Server parameters.
        /// </summary>
        DataSet Query(string SQLString, params System.Data.SqlClient.SqlParameter[] cmdParms);

        DataSet Query(string SQLString);
    }
}
