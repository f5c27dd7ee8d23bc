/*
 * Stores and reads forum data in an Oracle database: boards, articles whose body is split across
 * extension rows, replies, per-user collections, and counters kept on the article row. Every
 * method is static and builds its own OracleDataAdapter from the shared connection string, running
 * one SQL statement per Fill call, so multi-statement writes are separate round trips with no
 * transaction spanning them. Write methods return true only when every statement ran without an
 * exception; they pass any exception to CALNOBEXException.WriteException and return false. Read
 * methods let exceptions propagate, and paged reads return the total count at index 0 and the page
 * table at index 1.
 */
namespace TradingSysUI.View.BBS
{
    using AppException;
    using System;
    using System.Data;
    using System.Data.OracleClient;
    using TradingSysUI;

    public class DBSQL
    {
        /// <summary>
        /// Shared by every method; each adapter opens and closes its own connection through this
        /// string.
        /// </summary>
        public static string connstr = "Data Source=DB154;User ID=<db-user>;Password=<db-password>;Unicode=false;";

        /// <summary>
        /// Adds one to ENJOYNUM of the article whose id matches; an id that matches no row still
        /// returns true because the row count is not checked.
        /// </summary>
        public static bool AddBBS_ARTICLEEnjoy(string artid)
        {
            bool success = false;
            try
            {
                string selectCommandText = "update BBS_ARTICLE set ENJOYNUM=ENJOYNUM+1 where id=:artid";
                OracleDataAdapter adapter = new OracleDataAdapter(selectCommandText, connstr);
                adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
                // Fill is only used to execute the command; an UPDATE yields no result set, so the
                // table stays empty and is discarded.
                adapter.Fill(new DataTable());
                success = true;
            }
            catch (Exception exception)
            {
                CALNOBEXException.WriteException(exception);
            }
            return success;
        }

        /// <summary>
        /// Inserts a reply and then bumps the article's reviewnum, returning false if the sequence
        /// read or either statement throws. PARENTartID is not used by the statements.
        /// </summary>
        public static bool AddBBS_ARTICLEREPLY(string artid, string usercode, string content, string PARENTartID)
        {
            bool success = false;
            try
            {
                // The sequence value is fetched first so the new id can be written into the INSERT
                // text.
                string selectCommandText = "select SEQ_BBS_ARTICLEREPLY_ID.nextval from dual ";
                OracleDataAdapter adapter = new OracleDataAdapter(selectCommandText, connstr);
                DataTable dataTable = new DataTable();
                adapter.Fill(dataTable);
                int replyId = 0;
                // Only a single returned row counts as success; any other row count skips both
                // writes and returns false.
                if (dataTable.Rows.Count == 1)
                {
                    replyId = Convert.ToInt32(dataTable.Rows[0][0]);
                    // The VALUES list is positional, so its order and arity must match the
                    // BBS_ARTICLEREPLY column order.
                    selectCommandText = "insert into BBS_ARTICLEREPLY values(" + replyId + ",:artid,0,:usercode,sysdate,0,:content,0,0)";
                    adapter = new OracleDataAdapter(selectCommandText, connstr);
                    adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
                    adapter.SelectCommand.Parameters.AddWithValue("usercode", (object)usercode ?? DBNull.Value);
                    adapter.SelectCommand.Parameters.AddWithValue("content", (object)content ?? DBNull.Value);
                    dataTable = new DataTable();
                    adapter.Fill(dataTable);
                    // Runs only after the insert succeeded; if the insert throws, reviewnum is
                    // left unchanged.
                    selectCommandText = "update BBS_ARTICLE set reviewnum =reviewnum+1 where id=:artid";
                    adapter = new OracleDataAdapter(selectCommandText, connstr);
                    adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
                    adapter.Fill(new DataTable());
                    success = true;
                }
            }
            catch (Exception exception)
            {
                CALNOBEXException.WriteException(exception);
            }
            return success;
        }

        /// <summary>
        /// Creates an article in three steps: the header row in BBS_ARTICLE, its board link in
        /// BBS_ARTICLEPLATERELEVANCE, then the body as ordered BBS_ARTICLEEXT rows. Each step is
        /// its own statement, so a failure partway leaves the earlier rows in place and returns
        /// false.
        /// </summary>
        public static bool AddBBS_Art(string plateid, string title, string content, string usercode)
        {
            bool success = false;
            try
            {
                string selectCommandText = "select seq_bbs_article_id.nextval from dual ";
                OracleDataAdapter adapter = new OracleDataAdapter(selectCommandText, connstr);
                DataTable dataTable = new DataTable();
                adapter.Fill(dataTable);
                int articleId = 0;
                if (dataTable.Rows.Count == 1)
                {
                    articleId = Convert.ToInt32(dataTable.Rows[0][0]);
                    // The body is not stored here; only title and user code are bound, and content
                    // goes to BBS_ARTICLEEXT below.
                    selectCommandText = "insert into BBS_ARTICLE values(" + articleId + ",:title,:usercode,sysdate,sysdate,0,0,0,0,1,1)";
                    adapter = new OracleDataAdapter(selectCommandText, connstr);
                    adapter.SelectCommand.Parameters.AddWithValue("title", (object)title ?? DBNull.Value);
                    adapter.SelectCommand.Parameters.AddWithValue("usercode", (object)usercode ?? DBNull.Value);
                    dataTable = new DataTable();
                    adapter.Fill(dataTable);
                    // Links the new article id to the board given by plateid.
                    selectCommandText = "insert into BBS_ARTICLEPLATERELEVANCE values(:plateid," + articleId + ")";
                    adapter = new OracleDataAdapter(selectCommandText, connstr);
                    adapter.SelectCommand.Parameters.AddWithValue("plateid", (object)plateid ?? DBNull.Value);
                    dataTable = new DataTable();
                    adapter.Fill(dataTable);
                    // The body is cut into 3900-character pieces. For a length of 8000: chunkCount
                    // is 2, restLength is 200, and rows are written with orderNum 1 and 2 for the
                    // full chunks and 3 for the 200-character tail.
                    int chunkLength = 3900;
                    // A null content throws here, after the header and board rows were already
                    // inserted; an empty content yields zero chunks and no extension rows.
                    int chunkCount = content.Length / chunkLength;
                    int restLength = content.Length % chunkLength;
                    int orderNum = 1;
                    // orderNum starts at 1 and rises by one per row, which GetBBS_Art relies on to
                    // rebuild the body in order.
                    for (int i = 0; i < chunkCount; i++)
                    {
                        selectCommandText = "insert into BBS_ARTICLEEXT values(" + articleId + ",:content," + orderNum + ")";
                        adapter = new OracleDataAdapter(selectCommandText, connstr);
                        adapter.SelectCommand.Parameters.AddWithValue("content", content.Substring(i * chunkLength, chunkLength));
                        dataTable = new DataTable();
                        adapter.Fill(dataTable);
                        orderNum++;
                    }
                    // Writes the leftover piece only when the length is not an exact multiple of
                    // 3900, so no empty row is stored.
                    if (restLength != 0)
                    {
                        selectCommandText = "insert into BBS_ARTICLEEXT values(" + articleId + ",:content," + orderNum + ")";
                        adapter = new OracleDataAdapter(selectCommandText, connstr);
                        adapter.SelectCommand.Parameters.AddWithValue("content", content.Substring(chunkCount * chunkLength, restLength));
                        dataTable = new DataTable();
                        adapter.Fill(dataTable);
                    }
                    success = true;
                }
            }
            catch (Exception exception)
            {
                CALNOBEXException.WriteException(exception);
            }
            return success;
        }

        /// <summary>
        /// Adds (type true) or removes (type false) a user's collection of an article and moves
        /// collectwnum up or down by one to match.
        /// </summary>
        public static bool AddBBS_USERARTICLERELEVANCE(string artid, string usercode, bool type)
        {
            bool success = false;
            try
            {
                string selectCommandText;
                OracleDataAdapter adapter;
                DataTable dataTable;
                // Removal deletes by both article id and user code, then decrements the counter.
                if (!type)
                {
                    selectCommandText = "delete from BBS_USERARTICLERELEVANCE where ARTICLEID=:artid and usercode=:usercode";
                    adapter = new OracleDataAdapter(selectCommandText, connstr);
                    adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
                    adapter.SelectCommand.Parameters.AddWithValue("usercode", (object)usercode ?? DBNull.Value);
                    dataTable = new DataTable();
                    adapter.Fill(dataTable);
                    selectCommandText = "update BBS_ARTICLE set collectwnum =collectwnum-1 where id=:artid";
                    adapter = new OracleDataAdapter(selectCommandText, connstr);
                    adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
                    adapter.Fill(new DataTable());
                }
                else
                {
                    // The insert stores the article id, user code and the current time, in that
                    // column order.
                    selectCommandText = "insert into BBS_USERARTICLERELEVANCE values(:artid,:usercode,sysdate)";
                    adapter = new OracleDataAdapter(selectCommandText, connstr);
                    adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
                    adapter.SelectCommand.Parameters.AddWithValue("usercode", (object)usercode ?? DBNull.Value);
                    dataTable = new DataTable();
                    adapter.Fill(dataTable);
                    selectCommandText = "update BBS_ARTICLE set collectwnum =collectwnum+1 where id=:artid";
                    adapter = new OracleDataAdapter(selectCommandText, connstr);
                    adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
                    adapter.Fill(new DataTable());
                }
                success = true;
            }
            catch (Exception exception)
            {
                CALNOBEXException.WriteException(exception);
            }
            return success;
        }

        /// <summary>
        /// Lists boards ordered by ordernum; an empty status returns every board.
        /// </summary>
        public static DataTable GetAllBBS_Plate(string status)
        {
            DataTable dataTable = new DataTable();
            string selectCommandText = "select * from BBS_PLATE ";
            // The where clause and its parameter are added under the same test, so the placeholder
            // is always bound when present.
            if (status != "")
            {
                selectCommandText = selectCommandText + " where status=:status";
            }
            selectCommandText = selectCommandText + " order by ordernum";
            OracleDataAdapter adapter = new OracleDataAdapter(selectCommandText, connstr);
            if (status != "")
            {
                // A null status is not equal to "", so it is bound as DBNull; status = NULL is
                // never true in SQL, so no rows come back.
                adapter.SelectCommand.Parameters.AddWithValue("status", (object)status ?? DBNull.Value);
            }
            adapter.Fill(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Returns one page of articles with status below 3, plus the total count for the same
        /// conditions; rows with status 2 are labelled in statusstr and sorted first.
        /// </summary>
        public static object[] GetAllBBS_Art(string filter, string plateid, string ordercol, int pagenow, int pagenum)
        {
            object[] objArray = new object[2];
            DataTable table = new DataTable();
            // filter is appended as raw SQL text after the join conditions, so it must carry its
            // own conjunction, for example " and a.usercode='x'".
            string articleQuery = "select case a.status when 2 then '置顶' else '' end as statusstr,a.readnum,a.reviewnum, \r\nconcat(concat(concat('[',c.platename),']'),a.articlename) as articlename,a.usercode,\r\nto_char(a.createdate,'yyyy-MM-dd HH24:mi:ss') as createdate1,\r\nto_char(a.modifydate,'yyyy-MM-dd HH24:mi:ss') as modifydate1,a.id,a.status,a.enjoynum \r\nfrom BBS_ARTICLE a,BBS_ARTICLEPLATERELEVANCE b,bbs_plate c \r\nwhere a.status<3 and b.plateid=c.id and a.id=b.articleid  " + filter;
            // A plateid of "0" means all boards; any other value limits rows to that board.
            if (plateid != "0")
            {
                articleQuery = articleQuery + " and b.plateid=:plateid";
            }
            // Any ordercol other than "readnum" or "reviewnum" falls back to modifydate1. That
            // column is a fixed-width 'yyyy-MM-dd HH24:mi:ss' string, so sorting it as text
            // matches chronological order.
            string orderColumn = "modifydate1";
            if (ordercol == "readnum")
            {
                orderColumn = "READNUM";
            }
            else if (ordercol == "reviewnum")
            {
                orderColumn = "reviewnum";
            }
            // The article query is embedded twice: the inner copy is sorted and numbered with
            // rownum to select a window of rowids, and the outer copy returns the full rows for
            // those rowids re-sorted the same way. For pagenow 3 and pagenum 10 the window is
            // rownum up to 30 and rn above 20, giving rows 21 to 30.
            OracleDataAdapter adapter = new OracleDataAdapter("select l.* from (" + articleQuery + ") l where rowid in(select rid from (select rownum rn,rid from (select rowid rid,id as cid from (" + articleQuery + ") k order by k.status desc,k." + orderColumn + " desc) where rownum<=" + (pagenow * pagenum) + ") where rn>" + ((pagenow - 1) * pagenum) + ") order by l.status desc,l." + orderColumn + " desc", connstr);
            if (plateid != "0")
            {
                adapter.SelectCommand.Parameters.AddWithValue("plateid", (object)plateid ?? DBNull.Value);
            }
            adapter.Fill(table);
            objArray[1] = table;
            // Here filter follows "a.id=b.articleid" with no space, so it has to start with
            // whitespace to form valid SQL.
            string selectCommandText = "select count(*) from BBS_ARTICLE a,BBS_ARTICLEPLATERELEVANCE b,bbs_plate c where a.status<3 and b.plateid=c.id and a.id=b.articleid" + filter;
            if (plateid != "0")
            {
                selectCommandText = selectCommandText + " and b.plateid=:plateid";
            }
            adapter = new OracleDataAdapter(selectCommandText, connstr);
            if (plateid != "0")
            {
                adapter.SelectCommand.Parameters.AddWithValue("plateid", (object)plateid ?? DBNull.Value);
            }
            table = new DataTable();
            adapter.Fill(table);
            // If the count row is missing, index 0 stays null while index 1 still holds the page.
            if (table.Rows.Count == 1)
            {
                objArray[0] = Convert.ToInt32(table.Rows[0][0]);
            }
            return objArray;
        }

        /// <summary>
        /// Same paging and ordering as GetAllBBS_Art, but joined to bbs_userarticlerelevance so
        /// only articles collected by usercode appear; there is no board filter.
        /// </summary>
        public static object[] GetAllUSERARTICLERELEVANCE(string filter, string usercode, string ordercol, int pagenow, int pagenum)
        {
            object[] objArray = new object[2];
            DataTable table = new DataTable();
            string articleQuery = "select case a.status when 2 then '置顶' else '' end as statusstr,a.readnum,a.reviewnum, \r\nconcat(concat(concat('[',c.platename),']'),a.articlename) as articlename,a.usercode,\r\nto_char(a.createdate,'yyyy-MM-dd HH24:mi:ss') as createdate1,\r\nto_char(a.modifydate,'yyyy-MM-dd HH24:mi:ss') as modifydate1,a.id,a.status,a.enjoynum \r\nfrom BBS_ARTICLE a,BBS_ARTICLEPLATERELEVANCE b,bbs_plate c, bbs_userarticlerelevance d \r\nwhere a.status<3 and b.plateid=c.id and a.id=b.articleid and d.articleid=a.id and d.usercode=:usercode  " + filter;
            string orderColumn = "modifydate1";
            if (ordercol == "readnum")
            {
                orderColumn = "READNUM";
            }
            else if (ordercol == "reviewnum")
            {
                orderColumn = "reviewnum";
            }
            OracleDataAdapter adapter = new OracleDataAdapter("select l.* from (" + articleQuery + ") l where rowid in(select rid from (select rownum rn,rid from (select rowid rid,id as cid from (" + articleQuery + ") k order by k.status desc,k." + orderColumn + " desc) where rownum<=" + (pagenow * pagenum) + ") where rn>" + ((pagenow - 1) * pagenum) + ") order by l.status desc,l." + orderColumn + " desc", connstr);
            // :usercode appears in both embedded copies of the article query; the single named
            // parameter is bound once here.
            adapter.SelectCommand.Parameters.AddWithValue("usercode", (object)usercode ?? DBNull.Value);
            adapter.Fill(table);
            objArray[1] = table;
            string selectCommandText = "select count(*) \r\nfrom BBS_ARTICLE a,BBS_ARTICLEPLATERELEVANCE b,bbs_plate c, bbs_userarticlerelevance d \r\nwhere a.status<3 and b.plateid=c.id and a.id=b.articleid and d.articleid=a.id and d.usercode=:usercode " + filter;
            adapter = new OracleDataAdapter(selectCommandText, connstr);
            adapter.SelectCommand.Parameters.AddWithValue("usercode", (object)usercode ?? DBNull.Value);
            table = new DataTable();
            adapter.Fill(table);
            if (table.Rows.Count == 1)
            {
                objArray[0] = Convert.ToInt32(table.Rows[0][0]);
            }
            return objArray;
        }

        /// <summary>
        /// Returns the total reply count for an article at index 0 and one page of its replies,
        /// oldest first by createdate, at index 1.
        /// </summary>
        public static object[] GetBBS_ArtReplyList(string artid, int pagenow, int pagenum)
        {
            object[] objArray = new object[2];
            DataTable table = new DataTable();
            string selectCommandText = "select count(*) from BBS_ARTICLEREPLY t where t.articleid=:artid";
            OracleDataAdapter adapter = new OracleDataAdapter(selectCommandText, connstr);
            adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
            adapter.Fill(table);
            // count(*) always yields exactly one row, so Rows[0] is read without a check.
            objArray[0] = Convert.ToInt32(table.Rows[0][0]);
            table = new DataTable();
            string replyQuery = "select t.* from BBS_ARTICLEREPLY t where t.articleid=:artid";
            // Uses the same rownum window as the article lists; pagenow 2 and pagenum 20 gives
            // replies 21 to 40.
            selectCommandText = "select l.* from (" + replyQuery + ") l where rowid in(select rid from (select rownum rn,rid from (select rowid rid,id as cid from (" + replyQuery + ") k order by createdate) where rownum<=" + (pagenow * pagenum) + ") where rn>" + ((pagenow - 1) * pagenum) + ") order by createdate";
            adapter = new OracleDataAdapter(selectCommandText, connstr);
            adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
            adapter.Fill(table);
            objArray[1] = table;
            return objArray;
        }

        /// <summary>
        /// Despite the parameter name, this matches the reply's own id, not its article id.
        /// </summary>
        public static DataTable GetBBS_ArtReplyByID(string artid)
        {
            DataTable dataTable = new DataTable();
            string selectCommandText = "select t.* from BBS_ARTICLEREPLY t where t.id=:artid";
            OracleDataAdapter adapter = new OracleDataAdapter(selectCommandText, connstr);
            adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
            adapter.Fill(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Returns the body rows of an article ordered by ordernum. The added usercode column is
        /// non-null on each row only when the given user has collected the article, because the
        /// collection table is left-joined.
        /// </summary>
        public static DataTable GetBBS_Art(string artid, string usercode)
        {
            DataTable dataTable = new DataTable();
            string selectCommandText = "select t.*,a.usercode from BBS_ARTICLEEXT t left join (select * from bbs_userarticlerelevance where usercode=:usercode) a on t.articleid=a.articleid where t.ArticleID=:artid order by t.ordernum";
            OracleDataAdapter adapter = new OracleDataAdapter(selectCommandText, connstr);
            adapter.SelectCommand.Parameters.AddWithValue("usercode", (object)usercode ?? DBNull.Value);
            adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
            adapter.Fill(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Adds one to readnum of the matching article; like the enjoy counter it returns true even
        /// when no row matched.
        /// </summary>
        public static bool UpdateBBS_ARTICLERead(string artid)
        {
            bool success = false;
            try
            {
                string selectCommandText = "update BBS_ARTICLE set readnum=readnum+1 where id=:artid";
                OracleDataAdapter adapter = new OracleDataAdapter(selectCommandText, connstr);
                adapter.SelectCommand.Parameters.AddWithValue("artid", (object)artid ?? DBNull.Value);
                adapter.Fill(new DataTable());
                success = true;
            }
            catch (Exception exception)
            {
                CALNOBEXException.WriteException(exception);
            }
            return success;
        }
    }
}
