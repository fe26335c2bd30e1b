-- Stands in for the database of the host practice program: only the tables and columns that the Workflow Manager
-- and SearchApp read or write, and the two host procedures AddWorkflowItem and UncompleteItem, written from
-- what their callers expect. Plain T-SQL.

-- Matters. FILE_STATUS 1 is an open file. FILE_OWNER / FILE_MANAGER are user codes.
CREATE TABLE Files (
  FILE_CODE    varchar(12)  NOT NULL PRIMARY KEY,
  FILE_NAME    varchar(100) NULL,
  MATTER       varchar(100) NULL,
  FILE_STATUS  tinyint      NULL,
  PROF_TYPE    varchar(12)  NULL,
  FILE_OWNER   varchar(12)  NULL,
  FILE_MANAGER varchar(12)  NULL,
  STREET       varchar(100) NULL,
  SUBURB       varchar(50)  NULL,
  STATE        varchar(10)  NULL,
  POSTCODE     varchar(10)  NULL
);

-- Tasks of the files. A workflow item on a file points at its task through WorkflowFileItems.FP_IDSEQ.
CREATE TABLE Tasks (
  TaskID          int IDENTITY(1,1) PRIMARY KEY,
  FILE_CODE       varchar(12)  NULL,
  User_Code       varchar(12)  NULL,
  Subject         varchar(100) NULL,
  StartDate       datetime     NULL,
  DueDate         datetime     NULL,
  ReminderDate    datetime     NULL,
  ReminderTime    varchar(10)  NULL,
  Done            bit          NOT NULL DEFAULT 0,
  COMPLETED_DATE  datetime     NULL,
  PercentComplete float        NOT NULL DEFAULT 0,
  Priority        varchar(20)  NULL,
  Role            varchar(80)  NULL,
  Notes           text         NULL,
  FILE_STATUS     varchar(50)  NULL,
  STATUS          varchar(50)  NULL,
  Doc_ID          int          NULL,
  Cost_ID         int          NULL,
  ENTRYID         varchar(141) NULL,
  SHOW_IN_OUTLOOK bit          NOT NULL DEFAULT 0,
  PRIVATE         bit          NOT NULL DEFAULT 0
);

CREATE TABLE Users (
  USER_CODE    varchar(12)  NOT NULL PRIMARY KEY,
  USER_NAME    varchar(50)  NOT NULL,
  USER_LEVEL   varchar(12)  NULL,
  ACTIVE       tinyint      NOT NULL DEFAULT 1,
  OUTLOOK_NAME varchar(100) NULL
);

CREATE TABLE UserRoles (
  ROLE        varchar(12) NOT NULL PRIMARY KEY,
  DESCRIPTION varchar(50) NULL
);

-- Who holds a role on a file.
CREATE TABLE FileRoles (
  FILE_CODE varchar(12) NOT NULL,
  ROLE      varchar(12) NOT NULL,
  USER_CODE varchar(12) NULL,
  PRIMARY KEY (FILE_CODE, ROLE)
);

-- Matter types. UDF_NAME picks the MatterUDFTemplate row, CALC_NAME the FileCalcLabel row (<DEFAULT> when NULL).
CREATE TABLE MatterProfiles (
  PROF_TYPE   varchar(12)  NOT NULL PRIMARY KEY,
  DESCRIPTION varchar(100) NULL,
  ACTIVE      tinyint      NOT NULL DEFAULT 1,
  UDF_NAME    varchar(12)  NULL,
  CALC_NAME   varchar(12)  NULL
);

-- Labels for Files.UDF_n (column UDF_LABEL_n). No PROF_TYPE column: the label queries name PROF_TYPE unqualified.
CREATE TABLE MatterUDFTemplate (
  UDF_NAME    varchar(12) NOT NULL PRIMARY KEY,
  UDF_LABEL_1 varchar(50) NULL,
  UDF_LABEL_2 varchar(50) NULL
);

-- Labels for FileCalc columns, one varchar column per FileCalc column name. No PROF_TYPE column either.
CREATE TABLE FileCalcLabel (
  [TYPE]         varchar(12) NOT NULL PRIMARY KEY,
  CALC_01_AMOUNT varchar(50) NULL,
  CALC_01_DATE1  varchar(50) NULL
);

-- Billing codes. SCALE_CODE TIME is a time item. No TIME_CODE column: the items query names it unqualified.
CREATE TABLE TimeItems (
  ITEMID     varchar(12) NOT NULL PRIMARY KEY,
  SCALE_CODE varchar(12) NULL
);

-- Document templates, named by TEMPLATE_ID of the items.
CREATE TABLE dcTemplates (
  IDSEQ int IDENTITY(1,1) PRIMARY KEY,
  NAME  varchar(100) NULL
);

-- The WindowsSearch mode of SearchApp: a search session in progress, and its hits.
CREATE TABLE dcItemsSearchProgress (
  SESSION    varchar(50) NOT NULL,
  TIME_STAMP datetime    NULL
);

CREATE TABLE dcItemsSearch (
  PATH        varchar(1000) NULL,
  RANK        int           NULL,
  SCREEN_TYPE int           NULL,
  SESSION     varchar(50)   NULL
);

-- Puts workflow item @IDSeq on file @FileCode: creates its task with the subject, priority, role and flags of
-- the item, owned as the item owner is read back (a ROLE, OWNER_TYPE 3, gives the holder of that role on the
-- file, OWNER_TYPE 0 gives @UserCode, 2 the file manager, 1 or none the file owner), points FP_IDSEQ of the item
-- at it and returns the new TaskID. @AddType is not used.
CREATE PROCEDURE AddWorkflowItem @FileCode varchar(12), @IDSeq int, @AddType tinyint, @UserCode varchar(12)
AS
BEGIN
  INSERT INTO Tasks (FILE_CODE, User_Code, Subject, Priority, Role, Done, PercentComplete, STATUS, Doc_ID, SHOW_IN_OUTLOOK, PRIVATE)
  SELECT @FileCode,
         CASE WHEN ISNULL(I.ROLE, '') <> '' THEN (SELECT R.USER_CODE FROM FileRoles R WHERE R.FILE_CODE = @FileCode AND R.ROLE = I.ROLE)
              WHEN I.OWNER_TYPE = 0 THEN @UserCode
              WHEN I.OWNER_TYPE = 2 THEN (SELECT F.FILE_MANAGER FROM Files F WHERE F.FILE_CODE = @FileCode)
              ELSE (SELECT F.FILE_OWNER FROM Files F WHERE F.FILE_CODE = @FileCode)
         END,
         I.SUBJECT, ISNULL(I.PRIORITY, 'Normal'), I.ROLE, 0, 0, 'Not Started', 0, I.SHOW_IN_OUTLOOK, I.PRIVATE
  FROM WorkflowFileItems I
  WHERE I.IDSEQ = @IDSeq;
  UPDATE WorkflowFileItems SET FP_IDSEQ = SCOPE_IDENTITY() WHERE IDSEQ = @IDSeq;
  SELECT FP_IDSEQ FROM WorkflowFileItems WHERE IDSEQ = @IDSeq;
END;

-- Undoes the completion of workflow item @IDSeq: its task is not done again, and the items directly after it
-- leave the file (their tasks are deleted and their FP_IDSEQ cleared).
CREATE PROCEDURE UncompleteItem @IDSeq int
AS
BEGIN
  UPDATE Tasks SET Done = 0, PercentComplete = 0, COMPLETED_DATE = NULL
  WHERE TaskID = (SELECT FP_IDSEQ FROM WorkflowFileItems WHERE IDSEQ = @IDSeq);
  DELETE FROM Tasks
  WHERE TaskID IN (SELECT C.FP_IDSEQ FROM WorkflowFileItems C INNER JOIN WorkflowFileLinks L ON L.END_IDSEQ = C.IDSEQ
                   WHERE L.START_IDSEQ = @IDSeq);
  UPDATE WorkflowFileItems SET FP_IDSEQ = NULL
  WHERE IDSEQ IN (SELECT END_IDSEQ FROM WorkflowFileLinks WHERE START_IDSEQ = @IDSeq);
END;
