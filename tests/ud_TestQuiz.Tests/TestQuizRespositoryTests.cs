/*
 * Checks TestQuizRespository against the live ud_TestQuiz table and compares what it reads back
 * with quizzes kept in memory. Before each database test, Reset deletes, one by one, every row
 * GetAll returns and then saves a known number of generated quizzes, so no test depends on rows
 * left by another. Values read back are compared field by field through a tuple. The comparer test
 * uses only in-memory objects and never calls the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ud_TestQuiz.Business;
using Xunit;

namespace ud_TestQuiz.Tests
{
    // The tests share the table ud_TestQuiz: in one class, xunit runs them one after another,
    // and each starts by emptying it.
    public class TestQuizRespositoryTests
    {
        /// <summary>
        /// xunit builds a new instance of this class for each test, so each test gets its own
        /// repository.
        /// </summary>
        private readonly TestQuizRespository repository = new TestQuizRespository();

        private static TestQuizBUS Quiz(int moduleId, int levelQuiz, string question, string expression, string answer)
        {
            // A fresh ModuleGuid on each call makes every quiz distinct. The quiz's own Guid is
            // not set here, because Save gives it one.
            return new TestQuizBUS { ModuleGuid = Guid.NewGuid(), ModuleId = moduleId, LevelQuiz = levelQuiz, Question = question, Expression = expression, Answer = answer };
        }

        // Empties the table, then saves count questions.
        private List<TestQuizBUS> Reset(int count)
        {
            foreach (TestQuizBUS quiz in repository.GetAll())
            {
                repository.Delete(quiz.Guid);
            }
            List<TestQuizBUS> saved = new List<TestQuizBUS>();
            for (int i = 0; i < count; i++)
            {
                // Levels cycle 0, 1, 2 as i rises. For i = 4 this gives module 4, level 1,
                // question "Câu hỏi 4", expression "4 + 1" and answer "5".
                TestQuizBUS quiz = Quiz(i, i % 3, "Câu hỏi " + i, i + " + 1", (i + 1).ToString());
                repository.Save(quiz);
                saved.Add(quiz);
            }
            return saved;
        }

        private static void AssertSame(TestQuizBUS expected, TestQuizBUS actual)
        {
            // Putting all seven fields into one tuple lets a single Assert.Equal check them
            // together and show both tuples when any field differs.
            Assert.Equal(
                (expected.Guid, expected.ModuleGuid, expected.ModuleId, expected.LevelQuiz, expected.Question, expected.Expression, expected.Answer),
                (actual.Guid, actual.ModuleGuid, actual.ModuleId, actual.LevelQuiz, actual.Question, actual.Expression, actual.Answer));
        }

        [Fact]
        public void Save_new_question_sets_its_Guid_and_Fetch_returns_every_value()
        {
            Reset(0);
            TestQuizBUS quiz = Quiz(7, 3, "Tính tổng của hai số?", "12 + 30", "Bốn mươi hai");

            repository.Save(quiz);

            Assert.NotEqual(Guid.Empty, quiz.Guid);
            AssertSame(quiz, repository.Fetch(quiz.Guid));
        }

        [Fact]
        public void Save_again_updates_that_row_alone_and_keeps_the_count()
        {
            List<TestQuizBUS> saved = Reset(2);
            TestQuizBUS changed = Quiz(9, 8, "Câu mới", "6 x 7", "Bốn mươi hai");
            // Giving the new object the Guid of a saved row makes Save update that row instead of
            // inserting a new one.
            changed.Guid = saved[0].Guid;

            repository.Save(changed);

            Assert.Equal(2, repository.GetCount());
            AssertSame(changed, repository.Fetch(changed.Guid));
            // The second row must keep its values, which shows that the update touched only the
            // matching Guid.
            AssertSame(saved[1], repository.Fetch(saved[1].Guid));
        }

        [Fact]
        public void Delete_removes_that_row_alone()
        {
            List<TestQuizBUS> saved = Reset(2);

            Assert.True(repository.Delete(saved[0].Guid));

            Assert.Null(repository.Fetch(saved[0].Guid));
            AssertSame(saved[1], repository.Fetch(saved[1].Guid));
            Assert.Equal(1, repository.GetCount());
        }

        [Fact]
        public void GetCount_and_GetAll_return_every_saved_row()
        {
            List<TestQuizBUS> saved = Reset(3);

            Assert.Equal(3, repository.GetCount());
            List<TestQuizBUS> all = repository.GetAll();
            Assert.Equal(3, all.Count);
            foreach (TestQuizBUS quiz in saved)
            {
                AssertSame(quiz, all.Single(q => q.Guid == quiz.Guid));
            }
        }

        /// <summary>
        /// Case 5, 2 gives 3 pages, with the last holding the single row after Skip(4). Case 4, 2
        /// fills exactly 2 pages. Case 0, 2 expects an empty table to report 1 page, so both calls
        /// ask for page 1 and get no rows.
        /// </summary>
        [Theory]
        [InlineData(5, 2, 3)]
        [InlineData(4, 2, 2)]
        [InlineData(0, 2, 1)]
        public void GetPage_returns_page_1_and_the_last_page_in_the_order_of_GetAll(int rows, int pageSize, int expectedTotalPages)
        {
            Reset(rows);
            List<Guid> all = repository.GetAll().Select(q => q.Guid).ToList();

            List<TestQuizBUS> first = repository.GetPage(1, pageSize, out int totalPages);
            List<TestQuizBUS> last = repository.GetPage(expectedTotalPages, pageSize, out _);

            Assert.Equal(expectedTotalPages, totalPages);
            Assert.Equal(all.Take(pageSize), first.Select(q => q.Guid));
            // The last page must hold exactly the rows after the earlier full pages, in the same
            // order as GetAll.
            Assert.Equal(all.Skip((expectedTotalPages - 1) * pageSize), last.Select(q => q.Guid));
        }

        [Fact]
        public void Comparers_sort_by_their_own_column()
        {
            // Each quiz ranks differently in every column. By level, b (1), c (2) and a (3) give
            // b, c, a. By question, c ("a"), a ("b") and b ("c") give c, a, b.
            TestQuizBUS a = Quiz(1, 3, "b", "a", "b");
            TestQuizBUS b = Quiz(2, 1, "c", "c", "a");
            TestQuizBUS c = Quiz(3, 2, "a", "b", "c");
            var cases = new (Comparison<TestQuizBUS> comparer, TestQuizBUS[] expected)[]
            {
                (TestQuizBUS.CompareByModuleId, new[] { a, b, c }),
                (TestQuizBUS.CompareByLevelQuiz, new[] { b, c, a }),
                (TestQuizBUS.CompareByQuestion, new[] { c, a, b }),
                (TestQuizBUS.CompareByExpression, new[] { a, c, b }),
                (TestQuizBUS.CompareByAnswer, new[] { b, a, c }),
            };

            foreach (var (comparer, expected) in cases)
            {
                // The list is rebuilt as c, b, a for each case, so no sort carries its result over
                // to the next one.
                List<TestQuizBUS> list = new List<TestQuizBUS> { c, b, a };
                list.Sort(comparer);
                Assert.Equal(expected, list);
            }
        }

        [Fact]
        public void Save_of_null_and_Fetch_or_Delete_of_a_missing_Guid_change_nothing()
        {
            Reset(1);
            Guid missing = Guid.NewGuid();

            // Save of null must return without throwing and without adding a row, which the count
            // of 1 confirms below.
            repository.Save(null);
            Assert.Null(repository.Fetch(missing));
            Assert.False(repository.Delete(missing));

            Assert.Equal(1, repository.GetCount());
        }
    }
}
