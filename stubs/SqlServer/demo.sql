-- Demo rows for the stand-in of the host database (run after schema.sql and host.sql on a new database).
-- Identity values follow insert order (1, 2, 3 ...), so the rows below refer to each other by those numbers.

INSERT INTO Users (USER_CODE, USER_NAME, USER_LEVEL, ACTIVE, OUTLOOK_NAME) VALUES
  ('ADMIN',  'Administrator', 'ADMIN', 1, NULL),
  ('JSMITH', 'John Smith',    'CLERK', 1, NULL);

INSERT INTO UserRoles (ROLE, DESCRIPTION) VALUES
  ('CLERK',     'Clerk'),
  ('SOLICITOR', 'Solicitor');

INSERT INTO MatterProfiles (PROF_TYPE, DESCRIPTION, ACTIVE, UDF_NAME, CALC_NAME) VALUES
  ('CONV', 'Conveyancing', 1, 'CONV', NULL);

INSERT INTO MatterUDFTemplate (UDF_NAME, UDF_LABEL_1, UDF_LABEL_2) VALUES
  ('CONV', 'Purchaser', 'Vendor');

INSERT INTO FileCalcLabel ([TYPE], CALC_01_AMOUNT, CALC_01_DATE1) VALUES
  ('<DEFAULT>', 'Deposit', 'Deposit Due');

INSERT INTO Files (FILE_CODE, FILE_NAME, MATTER, FILE_STATUS, PROF_TYPE, FILE_OWNER, FILE_MANAGER, STREET, SUBURB, STATE, POSTCODE) VALUES
  ('F0001', 'Smith purchase', 'Purchase of 12 Smith Street', 1, 'CONV', 'ADMIN', 'JSMITH', '12 Smith Street', 'Newtown', 'NSW', '2042');

INSERT INTO FileRoles (FILE_CODE, ROLE, USER_CODE) VALUES
  ('F0001', 'SOLICITOR', 'ADMIN'),
  ('F0001', 'CLERK',     'JSMITH');

INSERT INTO TimeItems (ITEMID, SCALE_CODE) VALUES
  ('ATT',    'TIME'),
  ('LETTER', 'GEN');

-- dcTemplates 1, 2
INSERT INTO dcTemplates (NAME) VALUES
  ('Letter to client'),
  ('Contract cover letter');

-- File F0001: task 1 is done (item 1 Completed), task 2 is open (item 2 Current).
INSERT INTO Tasks (FILE_CODE, User_Code, Subject, StartDate, DueDate, Done, COMPLETED_DATE, PercentComplete, Priority, Role, STATUS, Doc_ID, SHOW_IN_OUTLOOK, PRIVATE) VALUES
  ('F0001', 'ADMIN',  'Open file',     '2024-01-08T09:00:00', '2024-01-10T17:00:00', 1, '2024-01-10T11:30:00', 100, 'Normal', '',      'Completed',   0, 0, 0),
  ('F0001', 'JSMITH', 'Send contract', '2024-01-10T09:00:00', '2024-01-17T17:00:00', 0, NULL,                  0,   'High',   'CLERK', 'Not Started', 0, 0, 0);

-- Items 1-4 of file F0001: 1 Completed (task 1), 2 Current (task 2), 3 Potential (after 2), 4 Unreachable
-- (only after the completed item 1). Item types: 0 Basic, 2 Document. OWNER_TYPE 1 file owner, 3 ROLE.
INSERT INTO WorkflowFileItems (FILE_CODE, SUBJECT, ITEM_TYPE, LOCATION_X, LOCATION_Y, WAIT_FOR_PARENTS, ENTRY_ITEM, SILENT_ITEM, START_TYPE, DUE_TYPE, REMINDER_TYPE, PERCENT_COMPLETE, SHOW_IN_OUTLOOK, PRIORITY, OWNER_TYPE, ROLE, TIME_CODE, TEMPLATE_ID, PRIVATE, BILLING_TYPE, FEE_EARNER_TYPE, TIMESHEET_UNITS, DOC_REVIEWER_TYPE, FP_IDSEQ) VALUES
  ('F0001', 'Open file',       0, 200, 100, 0, 1, 0, 0, 0, 0, 0, 0, 'Normal', 1, '',      NULL,  0, 0, 0, 0, 1, 0, 1),
  ('F0001', 'Send contract',   2, 200, 250, 0, 0, 0, 0, 0, 0, 0, 0, 'High',   3, 'CLERK', 'ATT', 2, 0, 1, 1, 2, 0, 2),
  ('F0001', 'Exchange',        0, 200, 400, 0, 0, 0, 0, 0, 0, 0, 0, 'Normal', 1, '',      NULL,  0, 0, 0, 0, 1, 0, NULL),
  ('F0001', 'Cancel purchase', 0, 450, 250, 0, 0, 0, 0, 0, 0, 0, 0, 'Normal', 1, '',      NULL,  0, 0, 0, 0, 1, 0, NULL);

-- CONTROL_PTS is the route Link.ResetControlPoints makes for these positions: v50, h(dx), v(dy - 50).
INSERT INTO WorkflowFileLinks (START_IDSEQ, END_IDSEQ, LINK_TYPE, CONTROL_PTS, LOOPBACK) VALUES
  (1, 2, 0, 'v50;h0;v100',   0),
  (2, 3, 0, 'v50;h0;v100',   0),
  (1, 4, 0, 'v50;h250;v100', 0);

-- Profile workflow of CONV: items 1-3, item 1 the entry.
INSERT INTO WorkflowProfileItems (PROF_TYPE, SUBJECT, ITEM_TYPE, LOCATION_X, LOCATION_Y, WAIT_FOR_PARENTS, ENTRY_ITEM, SILENT_ITEM, START_TYPE, DUE_TYPE, REMINDER_TYPE, PERCENT_COMPLETE, SHOW_IN_OUTLOOK, PRIORITY, OWNER_TYPE, ROLE, TEMPLATE_ID, PRIVATE, BILLING_TYPE, FEE_EARNER_TYPE, TIMESHEET_UNITS, DOC_REVIEWER_TYPE) VALUES
  ('CONV', 'Open file',     0, 200, 100, 0, 1, 0, 0, 0, 0, 0, 0, 'Normal', 1, '',      0, 0, 0, 0, 1, 0),
  ('CONV', 'Send contract', 2, 200, 250, 0, 0, 0, 0, 0, 0, 0, 0, 'High',   3, 'CLERK', 2, 0, 0, 0, 1, 0),
  ('CONV', 'Exchange',      0, 200, 400, 0, 0, 0, 0, 0, 0, 0, 0, 'Normal', 1, '',      0, 0, 0, 0, 1, 0);

INSERT INTO WorkflowProfileLinks (START_IDSEQ, END_IDSEQ, LINK_TYPE, CONTROL_PTS, LOOPBACK) VALUES
  (1, 2, 0, 'v50;h0;v100', 0),
  (2, 3, 0, 'v50;h0;v100', 0);

-- Template 1 with items 1-3, item 1 the entry.
INSERT INTO WorkflowTemplates (NAME, DESCRIPTION, PROF_TYPE) VALUES
  ('Searches', 'Order, review and report on searches', NULL);

INSERT INTO WorkflowTemplateItems (TEMP_CODE, SUBJECT, ITEM_TYPE, LOCATION_X, LOCATION_Y, WAIT_FOR_PARENTS, ENTRY_ITEM, SILENT_ITEM, START_TYPE, DUE_TYPE, REMINDER_TYPE, PERCENT_COMPLETE, SHOW_IN_OUTLOOK, PRIORITY, OWNER_TYPE, ROLE, TEMPLATE_ID, PRIVATE, BILLING_TYPE, FEE_EARNER_TYPE, TIMESHEET_UNITS, DOC_REVIEWER_TYPE) VALUES
  (1, 'Order searches',   0, 200, 100, 0, 1, 0, 0, 0, 0, 0, 0, 'Normal', 1, '', 0, 0, 0, 0, 1, 0),
  (1, 'Review searches',  0, 200, 250, 0, 0, 0, 0, 0, 0, 0, 0, 'Normal', 1, '', 0, 0, 0, 0, 1, 0),
  (1, 'Report to client', 2, 200, 400, 0, 0, 0, 0, 0, 0, 0, 0, 'Normal', 1, '', 1, 0, 0, 0, 1, 0);

INSERT INTO WorkflowTemplateLinks (START_IDSEQ, END_IDSEQ, LINK_TYPE, CONTROL_PTS, LOOPBACK) VALUES
  (1, 2, 0, 'v50;h0;v100', 0),
  (2, 3, 0, 'v50;h0;v100', 0);
