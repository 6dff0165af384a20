/*
 * Maps TestQuiz rows between the data layer and an in-memory quiz object. The repository chooses
 * insert or update by checking whether the object's Guid is still empty. Reads copy each column of
 * a reader into a new object, and every reader the repository receives is closed, either by a
 * using block or by a finally block. The quiz class holds the seven fields with defaults that mark
 * an unsaved object, and it offers static comparison methods for sorting lists by one column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using mojoPortal.Data;

namespace ud_TestQuiz.Business
{
    public class TestQuizRespository
    {
        public TestQuizRespository() { }

        //Save (INSERT or UPDATE)
        public void Save(TestQuizBUS testQuiz)
        {
            // A null argument is ignored without an error or a database call.
            if (testQuiz == null) return;

            // An empty Guid marks an object that was never saved. The new Guid is stored on the
            // object before Create runs, so the caller keeps the id, and a second Save of the same
            // object takes the update branch.
            if (testQuiz.Guid == Guid.Empty)
            {
                testQuiz.Guid = Guid.NewGuid();
                // Gọi method Create() để tạo một thực thể mới
                DBTestQuiz.Create(
                    testQuiz.Guid, // khởi tạo Guid
                    testQuiz.ModuleGuid,
                    testQuiz.ModuleId,
                    testQuiz.LevelQuiz,
                    testQuiz.Question,
                    testQuiz.Expression,
                    testQuiz.Answer);
            }
            else
            {
                // Gọi method Update() để cập nhật thực thể
                DBTestQuiz.Update(
                    testQuiz.Guid,
                    testQuiz.ModuleGuid,
                    testQuiz.ModuleId,
                    testQuiz.LevelQuiz,
                    testQuiz.Question,
                    testQuiz.Expression,
                    testQuiz.Answer);
            }
        }

        // Fetch (SELECT theo id)
        public TestQuizBUS Fetch(Guid guid)
        {
            // Lấy thực thể từ DB bằng Guid
            using (IDataReader reader = DBTestQuiz.GetOne(guid))
            {
                // Only the first row is mapped; when there is no row, control falls through to
                // return null.
                if (reader.Read())
                {
                    // Guid columns are rebuilt from their string form, ints go through
                    // Convert.ToInt32, and a DBNull text column becomes an empty string through
                    // ToString.
                    TestQuizBUS testQuiz = new TestQuizBUS();
                    //Ánh xạ từ DBtestQuiz vào tất cả trường của testQuiz
                    
                     testQuiz.Guid = new Guid(reader["Guid"].ToString());
                    testQuiz.ModuleGuid = new Guid(reader["ModuleGuid"].ToString());
                    testQuiz.ModuleId = Convert.ToInt32(reader["ModuleId"]);
                    testQuiz.LevelQuiz = Convert.ToInt32(reader["LevelQuiz"]);
                    testQuiz.Question = reader["Question"].ToString();
                    testQuiz.Expression = reader["Expression"].ToString();
                    testQuiz.Answer = reader["Answer"].ToString();

                    return testQuiz;
                }
            }

            return null; // Không tìm thấy
        }

        // Delete (xóa theo id)
        public bool Delete(Guid guid)
        {
            // True means the procedure reported at least one deleted row.
            return DBTestQuiz.Delete(guid);
        }

        // Tổng số bản ghi
        public int GetCount() => DBTestQuiz.GetCount();

        // Lấy toàn bộ
        public List<TestQuizBUS> GetAll()
        {
            // The open reader is handed over to LoadListFromReader, which closes it.
            IDataReader reader = DBTestQuiz.GetAll();
            return LoadListFromReader(reader);
        }

        // Lấy theo trang (phân trang)
        public List<TestQuizBUS> GetPage(int pageNumber, int pageSize, out int totalPages)
        {
            totalPages = 1;
            // The out value from the data layer replaces the initial 1, so the caller gets the
            // computed page count.
            IDataReader reader = DBTestQuiz.GetPage(pageNumber, pageSize, out totalPages);
            return LoadListFromReader(reader);
        }

        // Hàm nội bộ: chuyển reader thành danh sách
        private List<TestQuizBUS> LoadListFromReader(IDataReader reader)
        {
            List<TestQuizBUS> list = new List<TestQuizBUS>();

            // The finally block closes the reader even when a column conversion throws partway
            // through the rows.
            try
            {
                while (reader.Read())
                {
                    TestQuizBUS e = new TestQuizBUS();
                    e.Guid = new Guid(reader["Guid"].ToString());
				    e.ModuleGuid = new Guid(reader["ModuleGuid"].ToString());
				    e.ModuleId = Convert.ToInt32(reader["ModuleId"]);
				    e.LevelQuiz = Convert.ToInt32(reader["LevelQuiz"]);
				    e.Question = reader["Question"].ToString();
				    e.Expression = reader["Expression"].ToString();
                    e.Answer = reader["Answer"].ToString();
                    list.Add(e);
                }
            }
            finally
            {
                reader.Close();
            }

            // No rows gives an empty list rather than null, unlike Fetch.
            return list;
        }
    }


    /// <summary>
    /// Chứa dữ liệu của lớp TestQuiz.
    /// </summary>
    public class TestQuizBUS
    {
        #region Private Instance Fields
        /// <summary>
        /// Guid.Empty is the marker that makes Save insert instead of update, so a new object
        /// inserts on its first save.
        /// </summary>
        private Guid guid = Guid.Empty;
		private Guid moduleGuid = Guid.Empty;
		/// <summary>
		/// -1 stands for an int field that has not been set or loaded.
		/// </summary>
		private int moduleId = -1;
		private int levelQuiz = -1;
		/// <summary>
		/// Text fields start empty rather than null, so the string comparers below work on new
		/// objects.
		/// </summary>
		private string question = String.Empty;
		private string expression = String.Empty;
		private string answer = String.Empty;
        #endregion

        #region Constructors

        public TestQuizBUS()
        {
        }

        #endregion

        #region Public Instance Properties

        public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		public Guid ModuleGuid
		{
			get { return moduleGuid; }
			set { moduleGuid = value; }
		}

		public int ModuleId
		{
			get { return moduleId; }
			set { moduleId = value; }
		}

		public int LevelQuiz
		{
			get { return levelQuiz; }
			set { levelQuiz = value; }
		}

		public string Question
		{
			get { return question; }
			set { question = value; }
		}

		public string Expression
		{
			get { return expression; }
			set { expression = value; }
		}

		public string Answer
		{
			get { return answer; }
			set { answer = value; }
		}
        #endregion

        #region Public Static Methods
        //Phương thức để sắp xếp theo cột
        public static int CompareByModuleId(TestQuizBUS testQuiz1, TestQuizBUS testQuiz2)
        {
            // Returns a negative, zero or positive result, as a Comparison delegate for List.Sort
            // needs; ModuleId 3 against 5 gives a negative value, so 3 sorts first.
            return testQuiz1.ModuleId.CompareTo(testQuiz2.ModuleId);
        }
		public static int CompareByLevelQuiz(TestQuizBUS testQuiz1, TestQuizBUS testQuiz2)
        {
            return testQuiz1.LevelQuiz.CompareTo(testQuiz2.LevelQuiz);
        }
		public static int CompareByQuestion(TestQuizBUS testQuiz1, TestQuizBUS testQuiz2)
        {
            // String.CompareTo orders by the current culture, so the result can vary with the
            // thread culture.
            return testQuiz1.Question.CompareTo(testQuiz2.Question);
        }
		public static int CompareByExpression(TestQuizBUS testQuiz1, TestQuizBUS testQuiz2)
        {
            return testQuiz1.Expression.CompareTo(testQuiz2.Expression);
        }
		public static int CompareByAnswer(TestQuizBUS testQuiz1, TestQuizBUS testQuiz2)
        {
            return testQuiz1.Answer.CompareTo(testQuiz2.Answer);
        }
		
        #endregion
    }

}
