-- Table and stored procedures of ud_TestQuiz, written for MariaDB, the stand-in for SQL Server
-- (stubs/start-db.sh loads it). Columns are qualified (t.Guid): a parameter hides a column of its name.

CREATE TABLE IF NOT EXISTS ud_TestQuiz (
    Guid CHAR(36) NOT NULL PRIMARY KEY,
    ModuleGuid CHAR(36) NOT NULL,
    ModuleId INT NOT NULL,
    LevelQuiz INT NOT NULL,
    Question LONGTEXT NOT NULL,
    Expression LONGTEXT NOT NULL,
    Answer LONGTEXT NOT NULL
) CHARACTER SET utf8mb4;

CREATE OR REPLACE PROCEDURE ud_TestQuiz_Insert(Guid CHAR(36), ModuleGuid CHAR(36), ModuleId INT, LevelQuiz INT,
    Question LONGTEXT, Expression LONGTEXT, Answer LONGTEXT)
INSERT INTO ud_TestQuiz (Guid, ModuleGuid, ModuleId, LevelQuiz, Question, Expression, Answer)
VALUES (Guid, ModuleGuid, ModuleId, LevelQuiz, Question, Expression, Answer);

CREATE OR REPLACE PROCEDURE ud_TestQuiz_Update(Guid CHAR(36), ModuleGuid CHAR(36), ModuleId INT, LevelQuiz INT,
    Question LONGTEXT, Expression LONGTEXT, Answer LONGTEXT)
UPDATE ud_TestQuiz t
SET t.ModuleGuid = ModuleGuid, t.ModuleId = ModuleId, t.LevelQuiz = LevelQuiz,
    t.Question = Question, t.Expression = Expression, t.Answer = Answer
WHERE t.Guid = Guid;

CREATE OR REPLACE PROCEDURE ud_TestQuiz_Delete(Guid CHAR(36))
DELETE t FROM ud_TestQuiz t WHERE t.Guid = Guid;

CREATE OR REPLACE PROCEDURE ud_TestQuiz_SelectOne(Guid CHAR(36))
SELECT t.* FROM ud_TestQuiz t WHERE t.Guid = Guid;

CREATE OR REPLACE PROCEDURE ud_TestQuiz_GetCount()
SELECT COUNT(*) FROM ud_TestQuiz;

CREATE OR REPLACE PROCEDURE ud_TestQuiz_SelectAll()
SELECT t.* FROM ud_TestQuiz t ORDER BY t.Guid;

-- page PageNumber (1 is the first) of PageSize rows, in the order of SelectAll
CREATE OR REPLACE PROCEDURE ud_TestQuiz_SelectPage(PageNumber INT, PageSize INT)
SELECT p.Guid, p.ModuleGuid, p.ModuleId, p.LevelQuiz, p.Question, p.Expression, p.Answer
FROM (SELECT t.*, ROW_NUMBER() OVER (ORDER BY t.Guid) AS RowNum FROM ud_TestQuiz t) p
WHERE p.RowNum > (PageNumber - 1) * PageSize AND p.RowNum <= PageNumber * PageSize
ORDER BY p.RowNum;
