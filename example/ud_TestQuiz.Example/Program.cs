/*
 * Saves two new quizzes under one shared module Guid, then changes the first and saves it again
 * before fetching it back. It then lists every row sorted by level, reads the first page one row
 * wide, and counts the rows. Finally it deletes the second quiz and shows that a fetch of it now
 * gives null. Each step prints what it got.
 */
using System;
using System.Collections.Generic;
using ud_TestQuiz.Business;

// Plays the part of the module's pages: each job of TestQuizRespository once, against the database.
TestQuizRespository repository = new TestQuizRespository();
Guid moduleGuid = Guid.NewGuid();

TestQuizBUS first = new TestQuizBUS { ModuleGuid = moduleGuid, ModuleId = 1, LevelQuiz = 2, Question = "Tính", Expression = "3 + 4", Answer = "7" };
TestQuizBUS second = new TestQuizBUS { ModuleGuid = moduleGuid, ModuleId = 1, LevelQuiz = 1, Question = "Tính", Expression = "2 x 5", Answer = "10" };
repository.Save(first);
repository.Save(second);
Console.WriteLine($"Saved {first.Guid} and {second.Guid}");

first.Expression = "3 + 5";
first.Answer = "8";
// first now carries the Guid that its first Save gave it, so this Save updates that row instead of
// adding a third.
repository.Save(first);
TestQuizBUS fetched = repository.Fetch(first.Guid);
Console.WriteLine($"Fetched after update: level {fetched.LevelQuiz}: {fetched.Question} {fetched.Expression} = {fetched.Answer}");

List<TestQuizBUS> all = repository.GetAll();
all.Sort(TestQuizBUS.CompareByLevelQuiz);
Console.WriteLine("All, by level:");
foreach (TestQuizBUS quiz in all)
{
    Console.WriteLine($"  level {quiz.LevelQuiz}: {quiz.Expression} = {quiz.Answer}");
}

// Page 1 with a page size of 1 holds a single row, and the page total comes back through the out
// parameter; page[0] needs at least one row, which the two saves ensure.
List<TestQuizBUS> page = repository.GetPage(1, 1, out int totalPages);
Console.WriteLine($"Page 1 of {totalPages}: {page[0].Expression}");
Console.WriteLine($"Count: {repository.GetCount()}");

// Delete reports true when a row was removed; the tests show it gives false for a Guid that has no
// row.
Console.WriteLine($"Deleted {second.Guid}: {repository.Delete(second.Guid)}");
Console.WriteLine($"Fetch of it gives null: {repository.Fetch(second.Guid) == null}");
Console.WriteLine($"Count: {repository.GetCount()}");
