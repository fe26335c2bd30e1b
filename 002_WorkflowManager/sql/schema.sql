-- Tables of the Workflow Manager itself: the columns and types the code in ../src reads and writes.
-- Plain T-SQL. Enum columns hold the int value of the enum (ItemType, WaitType, DateType, OffsetType, LinkType,
-- BillingType, FeeEarnerType, TaskOwner.OwnerType, DocReviewer.ReviewerType, Comparison.OperationType).

-- Items: FILE_CODE / PROF_TYPE / TEMP_CODE (WorkflowTemplates.IDSEQ) names the workflow. The task of a file item is
-- Tasks.TaskID in FP_IDSEQ, set by the host procedure AddWorkflowItem.
CREATE TABLE WorkflowFileItems (
  IDSEQ                int IDENTITY(1,1) PRIMARY KEY,
  FILE_CODE            varchar(12)  NOT NULL,
  SUBJECT              varchar(100) NULL,
  ITEM_TYPE            int          NOT NULL,
  LOCATION_X           smallint     NULL,
  LOCATION_Y           smallint     NULL,
  WAIT_FOR_PARENTS     tinyint      NULL,
  ENTRY_ITEM           bit          NOT NULL DEFAULT 0,
  SILENT_ITEM          bit          NOT NULL DEFAULT 0,
  START_TYPE           int          NULL,
  DUE_TYPE             int          NULL,
  REMINDER_TYPE        int          NULL,
  PERCENT_COMPLETE     int          NULL,
  SHOW_IN_OUTLOOK      bit          NOT NULL DEFAULT 0,
  PRIORITY             varchar(20)  NULL,
  OWNER_TYPE           int          NULL,
  ROLE                 varchar(80)  NULL,
  START_OFFSET         int          NULL,
  START_OFFSET_TYPE    int          NULL,
  START_TABLE          varchar(50)  NULL,
  START_FIELD          varchar(50)  NULL,
  DUE_OFFSET           int          NULL,
  DUE_OFFSET_TYPE      int          NULL,
  DUE_TABLE            varchar(50)  NULL,
  DUE_FIELD            varchar(50)  NULL,
  REMINDER_OFFSET      int          NULL,
  REMINDER_OFFSET_TYPE int          NULL,
  REMINDER_TABLE       varchar(50)  NULL,
  REMINDER_FIELD       varchar(50)  NULL,
  REMINDER_TIME        varchar(10)  NULL,
  TIME_CODE            varchar(12)  NULL,
  FILE_STATUS          varchar(50)  NULL,
  QUESTION_CAPTION     varchar(100) NULL,
  QUESTION_MESSAGE     varchar(255) NULL,
  QUESTION_TRUE        varchar(50)  NULL,
  QUESTION_FALSE       varchar(50)  NULL,
  TEMPLATE_ID          int          NULL,
  DESCRIPTION          text         NULL,
  PRIVATE              bit          NOT NULL DEFAULT 0,
  BILLING_TYPE         int          NULL,
  FEE_EARNER_TYPE      int          NULL,
  TIMESHEET_UNITS      int          NULL,
  DOC_REVIEWER_TYPE    int          NULL,
  DOC_REVIEWER_ROLE    varchar(80)  NULL,
  FP_IDSEQ             int          NULL,
  UNREACHABLE          bit          NOT NULL DEFAULT 0
);

CREATE TABLE WorkflowProfileItems (
  IDSEQ                int IDENTITY(1,1) PRIMARY KEY,
  PROF_TYPE            varchar(12)  NOT NULL,
  SUBJECT              varchar(100) NULL,
  ITEM_TYPE            int          NOT NULL,
  LOCATION_X           smallint     NULL,
  LOCATION_Y           smallint     NULL,
  WAIT_FOR_PARENTS     tinyint      NULL,
  ENTRY_ITEM           bit          NOT NULL DEFAULT 0,
  SILENT_ITEM          bit          NOT NULL DEFAULT 0,
  START_TYPE           int          NULL,
  DUE_TYPE             int          NULL,
  REMINDER_TYPE        int          NULL,
  PERCENT_COMPLETE     int          NULL,
  SHOW_IN_OUTLOOK      bit          NOT NULL DEFAULT 0,
  PRIORITY             varchar(20)  NULL,
  OWNER_TYPE           int          NULL,
  ROLE                 varchar(80)  NULL,
  START_OFFSET         int          NULL,
  START_OFFSET_TYPE    int          NULL,
  START_TABLE          varchar(50)  NULL,
  START_FIELD          varchar(50)  NULL,
  DUE_OFFSET           int          NULL,
  DUE_OFFSET_TYPE      int          NULL,
  DUE_TABLE            varchar(50)  NULL,
  DUE_FIELD            varchar(50)  NULL,
  REMINDER_OFFSET      int          NULL,
  REMINDER_OFFSET_TYPE int          NULL,
  REMINDER_TABLE       varchar(50)  NULL,
  REMINDER_FIELD       varchar(50)  NULL,
  REMINDER_TIME        varchar(10)  NULL,
  TIME_CODE            varchar(12)  NULL,
  FILE_STATUS          varchar(50)  NULL,
  QUESTION_CAPTION     varchar(100) NULL,
  QUESTION_MESSAGE     varchar(255) NULL,
  QUESTION_TRUE        varchar(50)  NULL,
  QUESTION_FALSE       varchar(50)  NULL,
  TEMPLATE_ID          int          NULL,
  DESCRIPTION          text         NULL,
  PRIVATE              bit          NOT NULL DEFAULT 0,
  BILLING_TYPE         int          NULL,
  FEE_EARNER_TYPE      int          NULL,
  TIMESHEET_UNITS      int          NULL,
  DOC_REVIEWER_TYPE    int          NULL,
  DOC_REVIEWER_ROLE    varchar(80)  NULL
);

CREATE TABLE WorkflowTemplateItems (
  IDSEQ                int IDENTITY(1,1) PRIMARY KEY,
  TEMP_CODE            int          NOT NULL,
  SUBJECT              varchar(100) NULL,
  ITEM_TYPE            int          NOT NULL,
  LOCATION_X           smallint     NULL,
  LOCATION_Y           smallint     NULL,
  WAIT_FOR_PARENTS     tinyint      NULL,
  ENTRY_ITEM           bit          NOT NULL DEFAULT 0,
  SILENT_ITEM          bit          NOT NULL DEFAULT 0,
  START_TYPE           int          NULL,
  DUE_TYPE             int          NULL,
  REMINDER_TYPE        int          NULL,
  PERCENT_COMPLETE     int          NULL,
  SHOW_IN_OUTLOOK      bit          NOT NULL DEFAULT 0,
  PRIORITY             varchar(20)  NULL,
  OWNER_TYPE           int          NULL,
  ROLE                 varchar(80)  NULL,
  START_OFFSET         int          NULL,
  START_OFFSET_TYPE    int          NULL,
  START_TABLE          varchar(50)  NULL,
  START_FIELD          varchar(50)  NULL,
  DUE_OFFSET           int          NULL,
  DUE_OFFSET_TYPE      int          NULL,
  DUE_TABLE            varchar(50)  NULL,
  DUE_FIELD            varchar(50)  NULL,
  REMINDER_OFFSET      int          NULL,
  REMINDER_OFFSET_TYPE int          NULL,
  REMINDER_TABLE       varchar(50)  NULL,
  REMINDER_FIELD       varchar(50)  NULL,
  REMINDER_TIME        varchar(10)  NULL,
  TIME_CODE            varchar(12)  NULL,
  FILE_STATUS          varchar(50)  NULL,
  QUESTION_CAPTION     varchar(100) NULL,
  QUESTION_MESSAGE     varchar(255) NULL,
  QUESTION_TRUE        varchar(50)  NULL,
  QUESTION_FALSE       varchar(50)  NULL,
  TEMPLATE_ID          int          NULL,
  DESCRIPTION          text         NULL,
  PRIVATE              bit          NOT NULL DEFAULT 0,
  BILLING_TYPE         int          NULL,
  FEE_EARNER_TYPE      int          NULL,
  TIMESHEET_UNITS      int          NULL,
  DOC_REVIEWER_TYPE    int          NULL,
  DOC_REVIEWER_ROLE    varchar(80)  NULL
);

-- Links: START_IDSEQ is the parent item, END_IDSEQ the child. CONTROL_PTS is the route, e.g. v50 h0 v100 joined by semicolons.
-- The LOOPBACK of a template link is also read with GetInt32 when a template is imported, so it is an int there.
CREATE TABLE WorkflowFileLinks (
  IDSEQ       int IDENTITY(1,1) PRIMARY KEY,
  START_IDSEQ int          NOT NULL,
  END_IDSEQ   int          NOT NULL,
  LINK_TYPE   int          NULL,
  CONTROL_PTS varchar(255) NULL,
  LOOPBACK    bit NOT NULL DEFAULT 0
);

CREATE TABLE WorkflowProfileLinks (
  IDSEQ       int IDENTITY(1,1) PRIMARY KEY,
  START_IDSEQ int          NOT NULL,
  END_IDSEQ   int          NOT NULL,
  LINK_TYPE   int          NULL,
  CONTROL_PTS varchar(255) NULL,
  LOOPBACK    bit NOT NULL DEFAULT 0
);

CREATE TABLE WorkflowTemplateLinks (
  IDSEQ       int IDENTITY(1,1) PRIMARY KEY,
  START_IDSEQ int          NOT NULL,
  END_IDSEQ   int          NOT NULL,
  LINK_TYPE   int          NULL,
  CONTROL_PTS varchar(255) NULL,
  LOOPBACK    int NOT NULL DEFAULT 0
);

-- Inputs of Input items. ITEM_IDSEQ is the item of the same workflow kind.
CREATE TABLE WorkflowFileInputs (
  IDSEQ                    int IDENTITY(1,1) PRIMARY KEY,
  ITEM_IDSEQ               int          NOT NULL,
  [TABLE]                  varchar(100) NULL,
  [FIELD]                  varchar(100) NULL,
  LABEL                    varchar(100) NULL,
  DESCRIPTION              varchar(255) NULL,
  REQUIRED                 tinyint      NULL,
  FIELD_TYPE               varchar(50)  NULL,
  DEFAULT_DATE_TYPE        tinyint      NOT NULL DEFAULT 0,
  DEFAULT_DATE_TABLE       varchar(100) NULL,
  DEFAULT_DATE_FIELD       varchar(100) NULL,
  DEFAULT_DATE_OFFSET      int          NULL,
  DEFAULT_DATE_OFFSET_TYPE int          NULL,
  DEFAULT_TEXT             varchar(100) NULL
);

CREATE TABLE WorkflowProfileInputs (
  IDSEQ                    int IDENTITY(1,1) PRIMARY KEY,
  ITEM_IDSEQ               int          NOT NULL,
  [TABLE]                  varchar(100) NULL,
  [FIELD]                  varchar(100) NULL,
  LABEL                    varchar(100) NULL,
  DESCRIPTION              varchar(255) NULL,
  REQUIRED                 tinyint      NULL,
  FIELD_TYPE               varchar(50)  NULL,
  DEFAULT_DATE_TYPE        tinyint      NOT NULL DEFAULT 0,
  DEFAULT_DATE_TABLE       varchar(100) NULL,
  DEFAULT_DATE_FIELD       varchar(100) NULL,
  DEFAULT_DATE_OFFSET      int          NULL,
  DEFAULT_DATE_OFFSET_TYPE int          NULL,
  DEFAULT_TEXT             varchar(100) NULL
);

CREATE TABLE WorkflowTemplateInputs (
  IDSEQ                    int IDENTITY(1,1) PRIMARY KEY,
  ITEM_IDSEQ               int          NOT NULL,
  [TABLE]                  varchar(100) NULL,
  [FIELD]                  varchar(100) NULL,
  LABEL                    varchar(100) NULL,
  DESCRIPTION              varchar(255) NULL,
  REQUIRED                 tinyint      NULL,
  FIELD_TYPE               varchar(50)  NULL,
  DEFAULT_DATE_TYPE        tinyint      NOT NULL DEFAULT 0,
  DEFAULT_DATE_TABLE       varchar(100) NULL,
  DEFAULT_DATE_FIELD       varchar(100) NULL,
  DEFAULT_DATE_OFFSET      int          NULL,
  DEFAULT_DATE_OFFSET_TYPE int          NULL,
  DEFAULT_TEXT             varchar(100) NULL
);

-- Comparisons of Comparison and Automatic items.
CREATE TABLE WorkflowFileComparisons (
  IDSEQ          int IDENTITY(1,1) PRIMARY KEY,
  ITEM_IDSEQ     int          NULL,
  OPERATOR       int          NULL,
  FIELD_TYPE     varchar(50)  NULL,
  LEFT_SIGN_1    bit          NULL,
  LEFT_TABLE_1   varchar(50)  NULL,
  LEFT_FIELD_1   varchar(50)  NULL,
  LEFT_SIGN_2    bit          NULL,
  LEFT_TABLE_2   varchar(50)  NULL,
  LEFT_FIELD_2   varchar(50)  NULL,
  LEFT_CONSTANT  varchar(255) NULL,
  RIGHT_SIGN_1   bit          NULL,
  RIGHT_TABLE_1  varchar(50)  NULL,
  RIGHT_FIELD_1  varchar(50)  NULL,
  RIGHT_SIGN_2   bit          NULL,
  RIGHT_TABLE_2  varchar(50)  NULL,
  RIGHT_FIELD_2  varchar(50)  NULL,
  RIGHT_CONSTANT varchar(255) NULL
);

CREATE TABLE WorkflowProfileComparisons (
  IDSEQ          int IDENTITY(1,1) PRIMARY KEY,
  ITEM_IDSEQ     int          NULL,
  OPERATOR       int          NULL,
  FIELD_TYPE     varchar(50)  NULL,
  LEFT_SIGN_1    bit          NULL,
  LEFT_TABLE_1   varchar(50)  NULL,
  LEFT_FIELD_1   varchar(50)  NULL,
  LEFT_SIGN_2    bit          NULL,
  LEFT_TABLE_2   varchar(50)  NULL,
  LEFT_FIELD_2   varchar(50)  NULL,
  LEFT_CONSTANT  varchar(255) NULL,
  RIGHT_SIGN_1   bit          NULL,
  RIGHT_TABLE_1  varchar(50)  NULL,
  RIGHT_FIELD_1  varchar(50)  NULL,
  RIGHT_SIGN_2   bit          NULL,
  RIGHT_TABLE_2  varchar(50)  NULL,
  RIGHT_FIELD_2  varchar(50)  NULL,
  RIGHT_CONSTANT varchar(255) NULL
);

CREATE TABLE WorkflowTemplateComparisons (
  IDSEQ          int IDENTITY(1,1) PRIMARY KEY,
  ITEM_IDSEQ     int          NULL,
  OPERATOR       int          NULL,
  FIELD_TYPE     varchar(50)  NULL,
  LEFT_SIGN_1    bit          NULL,
  LEFT_TABLE_1   varchar(50)  NULL,
  LEFT_FIELD_1   varchar(50)  NULL,
  LEFT_SIGN_2    bit          NULL,
  LEFT_TABLE_2   varchar(50)  NULL,
  LEFT_FIELD_2   varchar(50)  NULL,
  LEFT_CONSTANT  varchar(255) NULL,
  RIGHT_SIGN_1   bit          NULL,
  RIGHT_TABLE_1  varchar(50)  NULL,
  RIGHT_FIELD_1  varchar(50)  NULL,
  RIGHT_SIGN_2   bit          NULL,
  RIGHT_TABLE_2  varchar(50)  NULL,
  RIGHT_FIELD_2  varchar(50)  NULL,
  RIGHT_CONSTANT varchar(255) NULL
);

CREATE TABLE WorkflowTemplates (
  IDSEQ       int IDENTITY(1,1) PRIMARY KEY,
  NAME        varchar(50)   NULL,
  DESCRIPTION varchar(2000) NULL,
  PROF_TYPE   varchar(12)   NULL
);

-- One row per user and property. The _DEFAULT rows are copied to a user on first start.
CREATE TABLE WorkflowPreferences (
  USER_CODE  varchar(12)  NOT NULL,
  CATEGORY   varchar(25)  NOT NULL,
  PROPERTY   varchar(25)  NOT NULL,
  BOOL_VALUE bit          NULL,
  STR_VALUE  varchar(100) NULL,
  INT_VALUE  int          NULL,
  PRIMARY KEY (USER_CODE, CATEGORY, PROPERTY)
);

-- Colours are signed ARGB ints (highlights have alpha 96).
INSERT INTO WorkflowPreferences (USER_CODE, CATEGORY, PROPERTY, BOOL_VALUE, STR_VALUE, INT_VALUE) VALUES
  ('_DEFAULT', 'COLOURS', 'ITEM_STANDARD',        NULL, NULL,     -1),
  ('_DEFAULT', 'COLOURS', 'ITEM_CURRENT',         NULL, NULL,     -5383962),
  ('_DEFAULT', 'COLOURS', 'ITEM_COMPLETED',       NULL, NULL,     -7278960),
  ('_DEFAULT', 'COLOURS', 'ITEM_UNREACHABLE',     NULL, NULL,     -256),
  ('_DEFAULT', 'COLOURS', 'HIGHLIGHT_HOVER',      NULL, NULL,     1627389951),
  ('_DEFAULT', 'COLOURS', 'HIGHLIGHT_SELECTED',   NULL, NULL,     1610612736),
  ('_DEFAULT', 'FONT',    'FONT_FAMILY',          NULL, 'Tahoma', NULL),
  ('_DEFAULT', 'FONT',    'FONT_SIZE',            NULL, NULL,     10),
  ('_DEFAULT', 'FONT',    'FONT_COLOUR',          NULL, NULL,     -16777216),
  ('_DEFAULT', 'FONT',    'FONT_BOLD',            0,    NULL,     NULL),
  ('_DEFAULT', 'FONT',    'FONT_ITALIC',          0,    NULL,     NULL),
  ('_DEFAULT', 'FONT',    'FONT_STRIKETHROUGH',   0,    NULL,     NULL),
  ('_DEFAULT', 'FONT',    'FONT_UNDERLINE',       0,    NULL,     NULL),
  ('_DEFAULT', 'MISC',    'HIDE_UNREACHABLE',     0,    NULL,     NULL),
  ('_DEFAULT', 'MISC',    'SHOW_PROPERTIES_TYPE', NULL, NULL,     1),
  ('_DEFAULT', 'MISC',    'KEY_SCROLL_RATE',      NULL, NULL,     50);
