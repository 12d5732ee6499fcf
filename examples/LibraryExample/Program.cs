// Short example of the libraries 003 (PowerPoint core), 007 (thesaurus core) and 008 (administration core): each logs in
// through ConnectToDb and runs its jobs against the picture database (stubs/picdb on the sample database).
using System;
using System.Windows.Forms;
using com.mivenia.thesaurus.core;
using Adm = com.mivenia.administration.core.MiveniaAccessLayer;
using Ppt = mivenia.powerpoint.core.MiveniaAccessLayer;

/// <summary>
/// Runs the examples in order: administration (008), thesaurus (007), then PowerPoint (003). It
/// stops with exit code 1 only when the administration login fails.
/// </summary>
static class Program
{
    /// <summary>
    /// Depth-first and recursive, with two more spaces per level; a root "Tiere" with child "Hund"
    /// prints "Tiere" and then "  Hund".
    /// </summary>
    static void Print(TreeNodeCollection nodes, string indent)
    {
        foreach (TreeNode n in nodes)
        {
            Console.WriteLine(indent + n.Text);
            Print(n.Nodes, indent + "  ");
        }
    }

    /// <summary>
    /// Signature shared by the Select functions: a call counter, then an end flag, a row count and
    /// a path passed by ref, with 0 returned for success.
    /// </summary>
    delegate int Select(int call, ref int end, ref int rows, ref string path);

    /// <summary>
    /// Calls select with call = 0, 1, 2 and so on, printing the path after each call. It stops when
    /// a call returns nonzero or leaves rows at 0 or below, or, one step later, when a call set
    /// end. So if call 0 yields "a" and call 1 yields "b" and sets end to 1, the output is " a b"
    /// and there is no call 2.
    /// </summary>
    static void Selection(string title, Select select)
    {
        // end and rows live across the whole loop, so each call sees the values the previous one
        // left by ref.
        int end = 0, rows = 0;
        string path = "";
        Console.Write(title + ":");
        for (int call = 0; end == 0 && select(call, ref end, ref rows, ref path) == 0 && rows > 0; call++)
            Console.Write(" " + path);
        Console.WriteLine();
    }

    static int Main(string[] args)
    {
        // Missing arguments fall back to user admin and password admin.
        string user = args.Length > 0 ? args[0] : "admin", pass = args.Length > 1 ? args[1] : "admin";

        Console.WriteLine("== 008 Administration: " + Adm.GetMiveniaPath());
        // Any nonzero result counts as a failed login and ends the program with exit code 1.
        if (Adm.ConnectToDb(user, pass) != 0)
        {
            Console.WriteLine("Anmeldung fehlgeschlagen");
            return 1;
        }
        // One variable per by-ref slot of GetImgAttr; s fills many slots at once, so all of them
        // alias and s ends up holding whatever the callee wrote there last, which is never
        // printed.
        string path = "/bilder/2020/rom.jpg", sw = "", kat = "", orte = "", pers = "", made = "", text = "", autor = "", kue = "", kt = "",
            kd = "", ein = "", marke = "", modell = "", zeit = "", blende = "", fokus = "", bel = "", bw = "", ext = "", res = "", s = "";
        int blitz = 0, farbe = 0, urg = 0, bytes = 0, src = 0, mag = 0, dia = 0, mark = 0, order = 0;
        long id = 0, web = 0, gruppe = 0, spc = 0, fav = 0;
        Adm.GetImgAttr(path, ref sw, ref kat, ref orte, ref pers, ref made, ref text, ref autor, ref kue, ref kt, ref kd, ref ein,
            ref blitz, ref farbe, ref marke, ref modell, ref zeit, ref blende, ref fokus, ref bel, ref bw, ref ext, ref res,
            ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref s, ref urg,
            ref bytes, ref id, ref src, ref mag, ref dia, ref mark, ref order, ref web, ref gruppe, ref spc, ref fav);
        Console.WriteLine(path + ": Bild " + id + ", " + text + ", aufgenommen " + made + " mit " + marke + " " + modell + " (" + zeit +
                          ", " + blende + ", " + bw + "), " + bytes + " Bytes");
        Console.WriteLine("  Schlagworte " + sw + " | Kategorien " + kat + " | Orte " + orte + " | Personen " + pers);
        string z1 = "", z2 = "";
        int count;
        // count arrives through out, while z1 and z2 must be initialized because they are passed
        // by ref.
        Adm.GetZusatzdateien(path, out count, ref z1, ref z2);
        Console.WriteLine("  " + count + " Zusatzdateien: " + z1 + " " + z2);
        Console.WriteLine("Markierte Bilder: " + Adm.AnzahlMakiert);
        // Method groups with the Select signature convert directly to the delegate.
        Selection("Markiert", Adm.SelectMarked);
        Selection("Alle Bilder", Adm.SelectAllImages);
        Selection("Raw-Bilder", Adm.SelectAllRawImages);
        Selection("Spezial-Bilder", Adm.SelectAllSpcImages);
        // The lambda fixes the query string and the two trailing zeros, so DynamicSelectToKeyWord
        // fits the four-parameter Select shape.
        Selection("Schlagwort Tiere", (int c, ref int en, ref int ro, ref string p) =>
            Adm.DynamicSelectToKeyWord(c, "dynamicselect -s Tiere", ref en, ref ro, ref p, 0, 0));

        Console.WriteLine("== 007 Thesaurus");
        Mivenia32.ConnectToDb(user, pass);
        Console.WriteLine("Darf Schlagwortbaum ändern: " + Mivenia32.CurrentUserMayChangeSchlagwortbaum);
        Console.WriteLine("Pudel unter Hund: " + Mivenia32.WortBaum("Pudel", "Hund", "Schlagworte"));
        Console.WriteLine("Florenz unter Italien: " + Mivenia32.OrtBaum("Florenz", "Italien", "Orte"));
        Console.WriteLine("Hochzeit unter Familie: " + Mivenia32.KategorieBaum("Hochzeit", "Familie", "Kategorien"));
        Console.WriteLine("Wauwau Synonym von Hund: " + Mivenia32.WortConnect("Hund", "Wauwau"));
        Console.WriteLine("Katze -> Hauskatze: " + Mivenia32.Rename(Mivenia32.DbFunktion.Schlagworte, "Katze", "Hauskatze"));
        Console.WriteLine("Rom -> Roma: " + Mivenia32.Rename(Mivenia32.DbFunktion.Orte, "Rom", "Roma"));
        Console.WriteLine("Speichern: " + Mivenia32.commitChanges());

        Console.WriteLine("== 003 PowerPoint");
        Ppt.ConnectToDb(user, pass);
        // A single TreeView is reused for every DbFunktion value, and its nodes are printed after
        // each FillTree.
        var tv = new TreeView();
        foreach (Ppt.DbFunktion f in Enum.GetValues(typeof(Ppt.DbFunktion)))
        {
            Ppt.FillTree(ref tv, f);
            Print(tv.Nodes, "");
        }
        Console.WriteLine("Markierte gruppiert: " + Ppt.MarkierungenGruppieren());
        // AnzahlMakiert is read from the administration library right after the PowerPoint call,
        // so the line shows the count that 008 reports once the removal has run.
        Console.WriteLine("Markierungen entfernt: " + Ppt.MarkierungenEntfernen() + ", markiert jetzt: " + Adm.AnzahlMakiert);
        return 0;
    }
}
