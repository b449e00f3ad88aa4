-- Root database template (Resources.root), written out by DigSqlite.CreateRootDataBase. The
-- build runs this script into obj/res/root.db. It lists the projects (meetings, each with the
-- path of its own database) and the operator accounts.
CREATE TABLE TB_PROJECT_INFO (PROJECT_NAME TEXT, PROJECT_PATH TEXT, PROJECT_MEMO TEXT,
  PROJECT_ISLOCK BOOL, MEET_START_TIME DATETIME, MEET_END_TIME DATETIME);
CREATE TABLE TB_OPER_USER (USER_NAME TEXT, PASSWD TEXT, ISPROJ BOOL, ISADMIN BOOL,
  ISCOMMON BOOL);
