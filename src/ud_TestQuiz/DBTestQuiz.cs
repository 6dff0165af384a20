/*
 * Wraps the TestQuiz stored procedures in static methods, each making its own call with the SQL
 * Server connection string read from appSettings. Writes pass the seven quiz fields as input
 * parameters and turn the affected-row count into an int or a bool. Reads return open data readers
 * that the caller must close. Paging first calls the count procedure to work out the total page
 * count, then fetches the requested page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using mojoPortal.Data;

namespace ud_TestQuiz.Business

{

    /// <summary>

    /// Cơ chế kết nối và thao tác CSDL SqlServer thông qua mojoPortal.Data.
    /// </summary>
    public static class DBTestQuiz
    {
        /// <summary>
        /// Returns a fixed platform tag and does not look at the connection or configuration.
        /// </summary>
        public static string DBPlatform()
        {
            return "MSSQL";
        }

        
        
        // Lấy chuỗi kết nối từ Web.config

        private static string ConnectionString()
        {
            // Reads the setting on every call, so a change to the setting takes effect on the next
            // call; a missing key yields null from AppSettings.
            return ConfigurationManager.AppSettings["MSSQLConnectionString"];
        }
        
        /// <summary>

        /// Thêm một record vào TestQuiz.
        /// </summary>

        public static int Create(
            Guid guid,
			Guid moduleGuid,
			int moduleId,
			int levelQuiz,
			string question,
			string expression,
            string answer)
        {

             // The last argument is the parameter count, and it matches the seven
             // DefineSqlParameter calls below.
             SqlParameterHelper sph = new SqlParameterHelper(
                ConnectionString(), 
                "ud_TestQuiz_Insert", 
                7);  

            sph.DefineSqlParameter("@Guid", SqlDbType.UniqueIdentifier, ParameterDirection.Input, guid);
			sph.DefineSqlParameter("@ModuleGuid", SqlDbType.UniqueIdentifier, ParameterDirection.Input, moduleGuid);
			sph.DefineSqlParameter("@ModuleId", SqlDbType.Int, ParameterDirection.Input, moduleId);
			sph.DefineSqlParameter("@LevelQuiz", SqlDbType.Int, ParameterDirection.Input, levelQuiz);
			// A size of -1 declares the text parameters as nvarchar(max), so long questions,
			// expressions and answers are not cut to a fixed length.
			sph.DefineSqlParameter("@Question", SqlDbType.NVarChar, -1, ParameterDirection.Input, question);
			sph.DefineSqlParameter("@Expression", SqlDbType.NVarChar, -1, ParameterDirection.Input, expression);
			sph.DefineSqlParameter("@Answer", SqlDbType.NVarChar, -1, ParameterDirection.Input, answer);

			// Gọi stored procedure để thực hiện INSERT và trả về số dòng 
            int result = sph.ExecuteNonQuery();
            return result; 
        }

        public static bool Update(
            Guid guid,
			Guid moduleGuid,
			int moduleId,
			int levelQuiz,
			string question,
			string expression,
            string answer)
        {
             // Uses the same seven parameters as Create; the procedure finds the row to change by
             // @Guid.
             SqlParameterHelper sph = new SqlParameterHelper(
                ConnectionString(), 
                "ud_TestQuiz_Update", 
                7);  

            sph.DefineSqlParameter("@Guid", SqlDbType.UniqueIdentifier, ParameterDirection.Input, guid);
			sph.DefineSqlParameter("@ModuleGuid", SqlDbType.UniqueIdentifier, ParameterDirection.Input, moduleGuid);
			sph.DefineSqlParameter("@ModuleId", SqlDbType.Int, ParameterDirection.Input, moduleId);
			sph.DefineSqlParameter("@LevelQuiz", SqlDbType.Int, ParameterDirection.Input, levelQuiz);
			sph.DefineSqlParameter("@Question", SqlDbType.NVarChar, -1, ParameterDirection.Input, question);
			sph.DefineSqlParameter("@Expression", SqlDbType.NVarChar, -1, ParameterDirection.Input, expression);
			sph.DefineSqlParameter("@Answer", SqlDbType.NVarChar, -1, ParameterDirection.Input, answer);

			// Gọi stored procedure để thực hiện UPDATE và lấy số dòng bị ảnh hưởng
            int result = sph.ExecuteNonQuery();
            // Returns true only when the procedure reports at least one row changed, so an unknown
            // Guid gives false.
            return result > 0;
        }

        public static bool Delete(
            Guid guid)
        {
             // Only @Guid is sent, so the delete targets the row with that Guid.
             SqlParameterHelper sph = new SqlParameterHelper(
                ConnectionString(), 
                "ud_TestQuiz_Delete", 
                1);  

            sph.DefineSqlParameter("@Guid", SqlDbType.UniqueIdentifier, ParameterDirection.Input, guid);

			// Gọi stored procedure để thực hiện DELETE và lấy số dòng bị ảnh hưởng
            int result = sph.ExecuteNonQuery();
            return result > 0;
        }

        public static IDataReader GetOne(
            Guid guid)
        {
             // The returned reader stays open after this method returns; Fetch disposes it through
             // a using block.
             SqlParameterHelper sph = new SqlParameterHelper(
                ConnectionString(), 
                "ud_TestQuiz_SelectOne", 
                1);  

            sph.DefineSqlParameter("@Guid", SqlDbType.UniqueIdentifier, ParameterDirection.Input, guid);


            return sph.ExecuteReader(); 
        }

        public static int GetCount()
        {
            // No parameters are passed; a null scalar result converts to 0.
            object result = SqlHelper.ExecuteScalar(ConnectionString(), CommandType.StoredProcedure, 
                "ud_TestQuiz_GetCount", null);
            return Convert.ToInt32(result); 
        }

        public static IDataReader GetAll()
        {
            // The reader is returned open and the caller must close it, as LoadListFromReader
            // does.
            return SqlHelper.ExecuteReader(ConnectionString(), CommandType.StoredProcedure, 
                "ud_TestQuiz_SelectAll", null); 
        }


        /// <summary>
        /// Hỗ trợ phân trang cho TestQuiz.
        /// </summary>
        public static IDataReader GetPage(
			int pageNumber, 
			int pageSize,
			out int totalPages)
        {
        // Starts at one so that an empty table or a page size larger than the row count still
        // reports one page.
        totalPages = 1;
        int totalRows = GetCount();

        // Integer division gives the count of full pages, for example 25 rows with page size 10
        // gives 2.
        if (pageSize > 0) totalPages = totalRows / pageSize;

        // When every row fits on one page, such as 5 rows with page size 10, the count is forced
        // back to 1.
        if (totalRows <= pageSize)
        {
            totalPages = 1;
        }
        else
        {
            int remainder;
            // A partial last page adds one, so 25 rows with page size 10 leave remainder 5 and
            // give 3 pages, while 20 rows give remainder 0 and stay at 2.
            Math.DivRem(totalRows, pageSize, out remainder);
            if (remainder > 0)
            {
                totalPages += 1;
            }
        }

        SqlParameterHelper sph = new SqlParameterHelper(
            ConnectionString(),
            "ud_TestQuiz_SelectPage",
            2); // 2 tham số @PageNumber và @PageSize

        sph.DefineSqlParameter("@PageNumber", SqlDbType.Int, ParameterDirection.Input, pageNumber);
        sph.DefineSqlParameter("@PageSize", SqlDbType.Int, ParameterDirection.Input, pageSize);

        // Page numbering and row order come from the procedure; the reader is returned open for
        // the caller to close.
        return sph.ExecuteReader();
        }

    }

}
