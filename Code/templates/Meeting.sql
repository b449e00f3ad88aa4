-- The meeting template "Meeting" (templates\Meeting.dig beside the exe, offered by the new-meeting
-- button): one meeting with one scene page that holds the host, a session button of each kind, the
-- speaking-request list, the speaking control and a picture, side by side. Each row has the columns
-- DrawAreaDoc.LoadUIFromSqlite (and the page loader) reads, with the values the program saves for a
-- new object of that kind; the buttons as their settings dialog (ButtonSet) sets them.
-- dig.py runs this on Meeting.db (schema DataTemplete.sql) with root.db attached as "root".

-- the meeting in the project list, and the default operators (OperUserInfo.createDefaultUser)
INSERT INTO root.TB_PROJECT_INFO (PROJECT_NAME, PROJECT_PATH, PROJECT_MEMO, PROJECT_ISLOCK,
  MEET_START_TIME, MEET_END_TIME) VALUES ('Meeting', 'Meeting.db', '', 0, '2024-01-01 09:00:00',
  '2024-01-01 17:00:00');
INSERT INTO root.TB_OPER_USER (USER_NAME, PASSWD, ISPROJ, ISADMIN, ISCOMMON) VALUES
  ('root', 'root', 1, 1, 1), ('system', 'system', 0, 1, 1), ('user', 'user', 0, 0, 1);

-- the scene page (TYPE 0): white, zoom 1, no background picture
INSERT INTO TB_PAGE (TITEL, TYPE, ID, BOX_X, BOX_Y, BOX_WIDTH, BOX_HEIGHT, R, G, B, ISBACKIMAGE, ZOOM)
  VALUES ('Page0', 0, 1, 0, 0, 1280, 1024, 255, 255, 255, 0, 1.0);

-- the host at the code's default address and port (DrawHost's field values)
INSERT INTO TB_UNIT_HOST (PAGE_ID, X, Y, WIDTH, HEIGHT, ADDR, PORT, BAK_ADDR, BAK_PORT,
  ENGLISH, CHINESE, AGC, ANC, AFC, INPUT_VOICE, OUTPUT_VOICE, HIGHT_VOICE, LOWER_VOICE, INFRIA,
  SPEAKER, NEED_ICCARD, FORBID_VOTE, FORBID_SIGN, OPEN_IC_SERVER, SHOW_VERSION, WATERSERVER,
  ENABLE_SPEECH, FORBID_SPEECH, MUST_SIGN, FIRST_VALID, VOTE, ELECTION, RATING, SIGN_NUMBER,
  SHOW_NAME, SHOW_OFFICE, SHOW_BOTH, SET_BEGIN_ID, AGENT_SIGN, MIKE_MODE, MAX_TALL, VOTING_NAME)
  VALUES (1, 20, 20, 48, 48, '192.168.10.100', 10166, '192.168.11.100', 10166,
  0, 0, 0, 0, 0, -40, -40, -12, -12, -6,
  1, 0, 0, 0, 0, 0, 0,
  1, 0, 0, 0, 1, 0, 0, '100',
  0, 0, 1, 0, 0, 0, 1, 0);

-- vote, election, rating and sign-in (PicPath = "text,discussion,countdown"; the discussion is the
-- dialog's first choice "<command>-<page>"; sign-in for 100 delegates, as with no seats on the page);
-- each in the colour it shows
INSERT INTO TB_UNIT_BUTTON (PAGE_ID, X, Y, WIDTH, HEIGHT, TAB_INDEX, PUSH_CODE, PicPath, B_DEFAULT,
  B_DEFINE, SIGN_NUM, INTERVAL, BUTTON_NAME, PROJECT_PAGEID, START_PROJECT_NAME, END_PROJECT_NAME,
  COLOR_R, COLOR_G, COLOR_B) VALUES
  (1, 90, 20, 180, 40, 0, '投票', '开始投票,Vote-Page0,00:00:00', 1, 0, '100', 0, 'Button', -1, '开始投影', '结束投影', 0, 153, 79),
  (1, 90, 70, 180, 40, 0, '选举', '开始选举,Election-Page0,00:00:00', 1, 0, '100', 0, 'Button', -1, '开始投影', '结束投影', 233, 120, 0),
  (1, 90, 120, 180, 40, 0, '评级', '开始评级,Rating-Page0,00:00:00', 1, 0, '100', 0, 'Button', -1, '开始投影', '结束投影', 8, 95, 249),
  (1, 90, 170, 180, 40, 0, '签到', '开始签到,,00:00:00', 1, 0, '100', 0, 'Button', -1, '开始投影', '结束投影', 23, 64, 137);

-- the speaking control: off, no time limit
INSERT INTO TB_UNIT_SPEAK_CTRL (PAGE_ID, X, Y, OPEN, TS) VALUES (1, 90, 230, 0, '00:00:00');

-- the speaking-request list, in the table DrawApplyList makes (it shows 20 px above its row's Y)
CREATE TABLE TB_UNIT_APPLY (PAGE_ID INT NOT NULL, X INT NOT NULL, Y INT NOT NULL, WIDTH INT NOT NULL,
  HEIGHT INT NOT NULL, TAB_INDEX CHAR(1) NOT NULL);
INSERT INTO TB_UNIT_APPLY (PAGE_ID, X, Y, WIDTH, HEIGHT, TAB_INDEX) VALUES (1, 330, 40, 200, 418, '0');

-- a picture: the blank placeholder art
INSERT INTO TB_UNIT_IMAGE (PAGE_ID, X, Y, WIDTH, HEIGHT, TAB_INDEX, IMAGE)
  VALUES (1, 90, 295, 160, 120, 0, readfile('Picture/blank.jpg'));

-- the Excel column headers the page loader reads (OfficeFileManage's defaults)
INSERT INTO EXCEL_SETUP (ID, NAME, POS, ABOUT, ONE) VALUES ('ID', '姓名', '职位', '简介', '座位号');
