/* Stand-in for picdb.dll, the native engine of the mivenia picture database (cannot be had): logs a user in, keeps
   pictures with keywords, categories, places and persons (terms as trees with synonyms), the marks of each user,
   runs the SQL the callers build and checks rights. The data lies in a SQLite file: $PICDB_DATABASE, else
   picdb.sqlite beside this library, created from picdb-schema.sql and picdb-sample.sql (beside it) when missing.
   List entries each end in '~'; 0 means success. Term types: 1 Schlagwort, 2 Kategorie, 3 Ort, 4 Person. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <sqlite3.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <unistd.h>

#define MAXLIST 500
/* a picture b lies in the period ?2..?3 (years or dates of its upload, empty = open) */
#define DATUM "(ifnull(?2,'') = '' OR substr(b.einfuegedatum, 1, length(?2)) >= ?2) AND " \
	"(ifnull(?3,'') = '' OR substr(b.einfuegedatum, 1, length(?3)) <= ?3)"
/* ... and stands for every term in KRIT */
#define AUSWAHL DATUM " AND NOT EXISTS (SELECT 1 FROM KRIT k WHERE NOT EXISTS (SELECT 1 FROM TREFFER t " \
	"WHERE t.bild = b.id AND t.typ = k.typ AND t.name = k.name))"
#define TERME(t) "(SELECT group_concat(name, '~') FROM (SELECT g.name FROM BILDBEGRIFF bb JOIN BEGRIFF g " \
	"ON g.id = bb.begriff WHERE bb.bild = b.id AND g.typ = " #t " ORDER BY g.name))"

static sqlite3 *db;             /* open while a user is logged in */
static int user, ignoreMax;
static char login[256], tmpFile[4096];
static char **zeilen;           /* rows of the last Select* call */
static int nzeilen;
static const char *rechte[] = {"", "CLASSIC-USR-Schlagwortbaum", "CLASSIC-USR-Kategoriebaum", "CLASSIC-USR-Ortbaum"};

static sqlite3_stmt *vprep(const char **sql, const char *fmt, va_list ap)
{
	sqlite3_stmt *st = NULL;
	if (!db || sqlite3_prepare_v2(db, *sql, -1, &st, sql) != SQLITE_OK || !st)
		return NULL;
	for (int i = 1; fmt[i - 1]; i++)
		if (fmt[i - 1] == 's') sqlite3_bind_text(st, i, va_arg(ap, const char *), -1, SQLITE_TRANSIENT);
		else if (fmt[i - 1] == 'l') sqlite3_bind_int64(st, i, va_arg(ap, long long));
		else sqlite3_bind_int(st, i, va_arg(ap, int));
	return st;
}

static sqlite3_stmt *prep(const char *sql, const char *fmt, ...)
{
	va_list ap;
	va_start(ap, fmt);
	sqlite3_stmt *st = vprep(&sql, fmt, ap);
	va_end(ap);
	return st;
}

/* runs one or more statements (all get the same values); 0 = done */
static int run(const char *sql, const char *fmt, ...)
{
	int rc = 0;
	while (!rc && *(sql += strspn(sql, " \t\r\n"))) {
		va_list ap;
		va_start(ap, fmt);
		sqlite3_stmt *st = vprep(&sql, fmt, ap);
		va_end(ap);
		if (!st) return 1;
		while ((rc = sqlite3_step(st)) == SQLITE_ROW);
		rc = rc != SQLITE_DONE;
		sqlite3_finalize(st);
	}
	return rc;
}

/* first column of the first row, -1 without one */
static long long one(const char *sql, const char *fmt, ...)
{
	va_list ap;
	va_start(ap, fmt);
	sqlite3_stmt *st = vprep(&sql, fmt, ap);
	va_end(ap);
	long long r = st && sqlite3_step(st) == SQLITE_ROW ? sqlite3_column_int64(st, 0) : -1;
	sqlite3_finalize(st);
	return r;
}

/* each row ends in '~' (the callers skip the empty entry after the last one), columns joined by '#' */
static int liste(char **out, sqlite3_stmt *st)
{
	size_t len;
	FILE *f = open_memstream(out, &len);
	while (st && sqlite3_step(st) == SQLITE_ROW) {
		for (int c = 0; c < sqlite3_column_count(st); c++)
			fprintf(f, "%s%s", c ? "#" : "", (const char *)sqlite3_column_text(st, c) ?: "");
		fputc('~', f);
	}
	fclose(f);
	sqlite3_finalize(st);
	return !st;
}

static char *trim(char *s)
{
	char *e = s + strlen(s);
	while (isspace((unsigned char)*s)) s++;
	while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
	return s;
}

static void pfad(char *dst, const char *src)
{
	snprintf(dst, 4096, "%s", src);
	for (char *c = dst; *c; c++)
		if (*c == '\\') *c = '/';
}

static long long begriff(int typ, const char *name)
{
	return one("SELECT id FROM BEGRIFF WHERE typ = ?1 AND name = ?2", "is", typ, name);
}

static void txn(void)
{
	if (db && sqlite3_get_autocommit(db)) sqlite3_exec(db, "BEGIN", 0, 0, 0);
}

/* the reorganised tree of one type: each term stands for itself, its basis and their Oberbegriffe (a synonym's own
   Oberbegriff, the "Synonyme" node, only groups it) */
static int baum(int typ)
{
	return run("DELETE FROM BAUM WHERE begriff IN (SELECT id FROM BEGRIFF WHERE typ = ?1);"
		"WITH RECURSIVE z(begriff, vorfahr) AS (SELECT id, id FROM BEGRIFF WHERE typ = ?1 "
		"UNION SELECT id, basis FROM BEGRIFF WHERE typ = ?1 AND basis IS NOT NULL "
		"UNION SELECT z.begriff, g.vater FROM z JOIN BEGRIFF g ON g.id = z.vorfahr WHERE g.vater IS NOT NULL AND g.basis IS NULL) "
		"INSERT INTO BAUM SELECT begriff, vorfahr FROM z", "i", typ);
}

static int skript(const char *dir, const char *name)
{
	char p[4200], *sql = NULL;
	size_t len = 0;
	snprintf(p, sizeof p, "%s/%s", dir, name);
	FILE *f = fopen(p, "r");
	if (!f) return 1;
	getdelim(&sql, &len, 0, f);
	fclose(f);
	int rc = sqlite3_exec(db, sql, 0, 0, 0);
	free(sql);
	return rc;
}

static int oeffnen(void)
{
	Dl_info di;
	char dir[4096], p[4200];
	if (db) sqlite3_close(db);
	db = NULL;
	user = 0;
	dladdr((void *)oeffnen, &di);
	snprintf(dir, sizeof dir, "%s", strchr(di.dli_fname, '/') ? di.dli_fname : "./x");
	*strrchr(dir, '/') = 0;
	const char *env = getenv("PICDB_DATABASE");
	if (env && *env) snprintf(p, sizeof p, "%s", env);
	else snprintf(p, sizeof p, "%s/picdb.sqlite", dir);
	int neu = access(p, F_OK) != 0;
	if (sqlite3_open(p, &db) != SQLITE_OK) return 1;
	sqlite3_busy_timeout(db, 5000);
	if (neu && (skript(dir, "picdb-schema.sql") || skript(dir, "picdb-sample.sql") || baum(1) || baum(2) || baum(3) || baum(4))) {
		sqlite3_close(db);
		db = NULL;
		unlink(p);
		return 1;
	}
	return sqlite3_exec(db, "CREATE TEMP TABLE KRIT(typ INTEGER, name TEXT COLLATE NOCASE)", 0, 0, 0);
}

int WebConnectToDB(const char *name, const char *passwort)
{
	if (oeffnen()) return 2;
	long long u = one("SELECT id FROM USER WHERE login = ?1 AND passwort = ?2", "ss", name, passwort);
	if (u < 0) {
		sqlite3_close(db);
		db = NULL;
		return 1;
	}
	user = (int)u;
	snprintf(login, sizeof login, "%s", name);
	return 0;
}

int hasCurrentUserRight(const char *recht)
{
	return one("SELECT 1 FROM RECHT WHERE userid = ?1 AND recht = ?2", "is", user, recht) == 1 ? 0 : 1;
}

int commitChanges(void) { return !db || (!sqlite3_get_autocommit(db) && run("COMMIT", "")); }
int rollbackChanges(void) { return !db || (!sqlite3_get_autocommit(db) && run("ROLLBACK", "")); }
void ignoreMaxListLen(int ignore) { ignoreMax = ignore; }
int getQuiet(int *n)
{
	long long q = one("SELECT quiet FROM USER WHERE id = ?1", "i", user);
	if (q >= 0) *n = (int)q;
	return q < 0;
}
int setQuiet(int n) { return run("UPDATE USER SET quiet = ?1 WHERE id = ?2", "ii", n, user); }
int NachNachnamenSortieren(void) { return one("SELECT nachnamezuerst FROM USER WHERE id = ?1", "i", user) > 0; }
int WebSetTmpFile(const char *fileName) { pfad(tmpFile, fileName); return 0; }
int WebDeleteTmpFile(void) { return *tmpFile && unlink(tmpFile) ? 1 : 0; }

/* ---- the term trees ---- */
static int einfuegen(int typ, const char *name)
{
	if (!*name || hasCurrentUserRight(rechte[typ])) return 1;
	txn();
	return run("INSERT OR IGNORE INTO BEGRIFF(typ, name) VALUES(?1, ?2);"
		"INSERT INTO BAUM SELECT id, id FROM BEGRIFF WHERE typ = ?1 AND name = ?2", "is", typ, name);
}

static int verschieben(int typ, const char *unter, const char *ober)
{
	long long u = begriff(typ, unter), o = begriff(typ, ober);
	if (u < 0 || o < 0 || hasCurrentUserRight(rechte[typ]))
		return 1;
	/* a term cannot move below itself */
	if (one("WITH RECURSIVE a(id) AS (SELECT ?1 UNION SELECT g.vater FROM BEGRIFF g JOIN a ON g.id = a.id "
		"WHERE g.vater IS NOT NULL) SELECT 1 FROM a WHERE id = ?2", "ll", o, u) == 1)
		return 1;
	txn();
	return run("UPDATE BEGRIFF SET vater = ?1 WHERE id = ?2", "ll", o, u);
}

static int umbenennen(int typ, const char *alt, const char *neu)
{
	if (begriff(typ, alt) < 0 || !*neu || hasCurrentUserRight(rechte[typ])) return 1;
	txn();
	return run("UPDATE BEGRIFF SET name = ?3 WHERE typ = ?1 AND name = ?2", "iss", typ, alt, neu);
}

static int verbinden(int typ, const char *basis, const char *synonym)
{
	long long b = begriff(typ, basis), s = begriff(typ, synonym);
	if (b < 0 || s < 0 || b == s || hasCurrentUserRight(rechte[typ])) return 1;
	txn();
	return run("UPDATE BEGRIFF SET basis = ?1 WHERE id = ?2;"
		"INSERT INTO BAUM SELECT ?2, vorfahr FROM BAUM WHERE begriff = ?1", "ll", b, s);
}

static int loeschen(int typ, const char *name)
{
	long long g = begriff(typ, name);
	if (g < 0 || hasCurrentUserRight(rechte[typ])) return 1;
	txn();
	return run("UPDATE BEGRIFF SET vater = (SELECT vater FROM BEGRIFF WHERE id = ?1) WHERE vater = ?1;"
		"UPDATE BEGRIFF SET basis = NULL WHERE basis = ?1; DELETE FROM BILDBEGRIFF WHERE begriff = ?1;"
		"DELETE FROM BAUM WHERE begriff = ?1 OR vorfahr = ?1; DELETE FROM BEGRIFF WHERE id = ?1", "l", g);
}

static int reorg(int typ)
{
	if (hasCurrentUserRight("CLASSIC-ADM-DBReorg")) return 1;
	txn();
	return baum(typ);
}

static int top(char **values, int typ, const char *prefix)
{
	return liste(values, prep("SELECT name FROM BEGRIFF WHERE typ = ?1 AND vater IS NULL AND "
		"substr(name, 1, length(?2)) = ?2 COLLATE NOCASE ORDER BY name LIMIT ?3", "isi", typ, prefix, ignoreMax ? -1 : MAXLIST));
}

static int kinder(char **values, int typ, const char *vater)
{
	return liste(values, prep("SELECT k.name FROM BEGRIFF k JOIN BEGRIFF v ON v.id = k.vater WHERE v.typ = ?1 "
		"AND v.name = ?2 ORDER BY k.name LIMIT ?3", "isi", typ, vater, ignoreMax ? -1 : MAXLIST));
}

int insertWort(const char *s) { return einfuegen(1, s); }
int insertKategorie(const char *s) { return einfuegen(2, s); }
int insertOrt(const char *s) { return einfuegen(3, s); }
int changeWort(const char *u, const char *o) { return verschieben(1, u, o); }
int changeKategorie(const char *u, const char *o) { return verschieben(2, u, o); }
int changeOrt(const char *u, const char *o) { return verschieben(3, u, o); }
int RenameKeyword(const char *a, const char *n) { return umbenennen(1, a, n); }
int RenameKategorie(const char *a, const char *n) { return umbenennen(2, a, n); }
int RenameOrt(const char *a, const char *n) { return umbenennen(3, a, n); }
int ConnectSchlagwortSchlagwort(const char *b, const char *s) { return verbinden(1, b, s); }
int ConnectKategorieKategorie(const char *b, const char *s) { return verbinden(2, b, s); }
int ConnectOrtOrt(const char *b, const char *s) { return verbinden(3, b, s); }
int delSchlagwort(const char *s) { return loeschen(1, s); }
int delKategorie(const char *s) { return loeschen(2, s); }
int delOrt(const char *s) { return loeschen(3, s); }
int DBReorgWorte(void) { return reorg(1); }
int DBReorgKategorien(void) { return reorg(2); }
int DBReorgOrte(void) { return reorg(3); }
int getTopWortList(char **v, const char *p) { return top(v, 1, p); }
int getKategorienList(char **v, const char *p) { return top(v, 2, p); }
int getTopOrtList(char **v, const char *p) { return top(v, 3, p); }
int getWortbaum(char **v, const char *p) { return kinder(v, 1, p); }
int getKategoriebaum(char **v, const char *p) { return kinder(v, 2, p); }
int getOrtbaum(char **v, const char *p) { return kinder(v, 3, p); }

/* persons as the user sorts them: "Vorname,Nachname" or "Nachname,Vorname" */
int getPersonList(char **values, const char *prefix)
{
	return liste(values, prep("SELECT n FROM (SELECT CASE WHEN ?3 THEN substr(name, instr(name, ',') + 1) || ',' || "
		"substr(name, 1, instr(name, ',') - 1) ELSE name END AS n FROM BEGRIFF WHERE typ = 4) "
		"WHERE substr(n, 1, length(?1)) = ?1 COLLATE NOCASE ORDER BY n LIMIT ?2", "sii", prefix,
		ignoreMax ? -1 : MAXLIST, NachNachnamenSortieren()));
}

/* ---- counting and search by terms ---- */
static int favoriten(char **out, int typ, const char *von, const char *bis, int anzahl)
{
	return liste(out, prep("SELECT t.begriff, CASE WHEN t.typ = 4 THEN replace(t.name, ',', '#') ELSE t.name END, "
		"count(DISTINCT t.bild) AS c FROM TREFFER t JOIN BILD b ON b.id = t.bild WHERE t.typ = ?1 AND " DATUM
		" GROUP BY t.begriff ORDER BY c DESC, t.name LIMIT ?4", "issi", typ, von, bis, anzahl));
}

int getFavoritenListWorte(char **e, const char *v, const char *b, int n) { return favoriten(e, 1, v, b, n); }
int getFavoritenListKategorien(char **e, const char *v, const char *b, int n) { return favoriten(e, 2, v, b, n); }
int getFavoritenListOrte(char **e, const char *v, const char *b, int n) { return favoriten(e, 3, v, b, n); }
int getFavoritenListPersons(char **e, const char *v, const char *b, int n) { return favoriten(e, 4, v, b, n); }

int getCountPicForBegriff(int typ, const char *name, const char *von, const char *bis, int *count)
{
	long long n = typ < 1 || typ > 4 ? -1 : one("SELECT count(DISTINCT t.bild) FROM TREFFER t JOIN BILD b ON "
		"b.id = t.bild WHERE t.typ = ?1 AND t.name = ?4 AND " DATUM, "isss", typ, von, bis, name);
	if (n >= 0) *count = (int)n;
	return n < 0;
}

/* fills KRIT with the terms of a list ("a,b" or "Vorname,Nachname;...") */
static void krit(int typ, const char *list, const char *sep)
{
	char *s = strdup(list ?: ""), *save, *t;
	for (t = strtok_r(s, sep, &save); t; t = strtok_r(NULL, sep, &save))
		if (*trim(t)) run("INSERT INTO KRIT VALUES(?1, ?2)", "is", typ, trim(t));
	free(s);
}

static void kriterien(const char *personen, const char *worte, const char *orte, const char *kategorien)
{
	run("DELETE FROM KRIT", "");
	krit(4, personen, ";");
	krit(1, worte, ",");
	krit(3, orte, ",");
	krit(2, kategorien, ",");
}

/* "dynamicselect -p V,N;.. -s wort,.. -o ort,.. -k kategorie,.. -d datum": KRIT and the date */
static char *befehl(const char *cmd)
{
	static char s[8192];
	char *v[5] = {0}, *c;
	const char *flags = "psokd";
	snprintf(s, sizeof s, " %s", cmd);
	for (c = s; *c; c++)
		if (c[0] == ' ' && c[1] == '-' && c[2] && strchr(flags, c[2]) && (c[3] == ' ' || !c[3])) {
			*c = 0;
			v[strchr(flags, c[2]) - flags] = c + 3;
			c += 2;
		}
	kriterien(v[0], v[1], v[2], v[3]);
	return v[4] ? trim(v[4]) : "";
}

static int zugehoerige(char **out, int typ, const char *p, const char *w, const char *o, const char *k,
		       const char *von, const char *bis)
{
	kriterien(p, w, o, k);
	/* the terms of the selected pictures, each counting the selected pictures it stands for through BAUM */
	return liste(out, prep("WITH auswahl AS (SELECT b.id FROM BILD b WHERE " AUSWAHL ") SELECT g.name, count(DISTINCT "
		"t.bild) FROM BEGRIFF g LEFT JOIN TREFFER t ON t.begriff = g.id AND t.bild IN auswahl WHERE g.typ = ?1 AND "
		"g.id IN (SELECT bb.begriff FROM BILDBEGRIFF bb WHERE bb.bild IN auswahl) GROUP BY g.id ORDER BY g.name",
		"iss", typ, von, bis));
}

int getZugehoerigeWorteMulti_Datum(char **e, const char *p, const char *w, const char *o, const char *k, const char *v,
				   const char *b) { return zugehoerige(e, 1, p, w, o, k, v, b); }
int getZugehoerigeKategorienMulti_Datum(char **e, const char *p, const char *w, const char *o, const char *k,
					const char *v, const char *b) { return zugehoerige(e, 2, p, w, o, k, v, b); }
int getZugehoerigeOrteMulti_Datum(char **e, const char *p, const char *w, const char *o, const char *k, const char *v,
				  const char *b) { return zugehoerige(e, 3, p, w, o, k, v, b); }
int getZugehoerigePersonenMulti_Datum(char **e, const char *p, const char *w, const char *o, const char *k,
				      const char *v, const char *b) { return zugehoerige(e, 4, p, w, o, k, v, b); }

int DynamicMark(const char *cmd)
{
	const char *d = befehl(cmd);
	return run("INSERT INTO MARKIERUNG SELECT ?1, b.id FROM BILD b WHERE " AUSWAHL, "iss", user, d, d);
}

/* ---- marks ---- */
int getCountMarked(int *count)
{
	long long n = one("SELECT count(*) FROM MARKIERUNG WHERE userid = ?1", "i", user);
	if (n >= 0) *count = (int)n;
	return n < 0;
}

int clearMarks(void) { return run("DELETE FROM MARKIERUNG WHERE userid = ?1", "i", user); }

int markierteGruppieren(void)
{
	long long g = one("SELECT min(bild) FROM MARKIERUNG WHERE userid = ?1", "i", user);
	return g <= 0 || run("UPDATE BILD SET gruppe = ?1 WHERE id IN (SELECT bild FROM MARKIERUNG WHERE userid = ?2)",
		"li", g, user);
}

/* reads a value of HKCU\Software\VB and VBA Program Settings\PictureDB\picdb as Mono's registry keeps it */
static char *registry(const char *name, char *out, size_t size)
{
	static const char *ent[] = {"&amp;", "&", "&lt;", "<", "&gt;", ">", "&quot;", "\"", "&apos;", "'"};
	char p[4096], key[300], *xml = NULL, *a, *o = out;
	size_t len = 0;
	snprintf(p, sizeof p, "%s/.mono/registry/CurrentUser/software/vb and vba program settings/picturedb/picdb/values.xml",
		 getenv("HOME") ?: "");
	snprintf(key, sizeof key, "name=\"%s\"", name);
	FILE *f = fopen(p, "r");
	*out = 0;
	if (!f) return out;
	getdelim(&xml, &len, 0, f);
	fclose(f);
	if (xml && (a = strstr(xml, key)) && (a = strchr(a, '>')))
		for (a++; *a && *a != '<' && o < out + size - 1;) {
			int i;
			for (i = 0; i < 10 && strncmp(a, ent[i], strlen(ent[i])); i += 2);
			if (i < 10) { *o++ = *ent[i + 1]; a += strlen(ent[i]); }
			else *o++ = *a++;
		}
	*o = 0;
	free(xml);
	return out;
}

/* labels the marked pictures with the terms in AI_Schlagworte, AI_Kategorien, AI_Orte, AI_Personen */
int annotatemarkedpics(void)
{
	char w[4096], k[4096], o[4096], p[4096];
	if (!user) return 1;
	kriterien(registry("AI_Personen", p, sizeof p), registry("AI_Schlagworte", w, sizeof w),
		  registry("AI_Orte", o, sizeof o), registry("AI_Kategorien", k, sizeof k));
	return run("INSERT OR IGNORE INTO BEGRIFF(typ, name) SELECT typ, name FROM KRIT;"
		"INSERT INTO BAUM SELECT g.id, g.id FROM BEGRIFF g JOIN KRIT k ON k.typ = g.typ AND k.name = g.name;"
		"INSERT INTO BILDBEGRIFF SELECT m.bild, g.id FROM MARKIERUNG m, BEGRIFF g JOIN KRIT k ON k.typ = g.typ "
		"AND k.name = g.name WHERE m.userid = ?1", "i", user);
}

/* the bare word user (after '=') stands for the logged-in login */
static char *benutzer(const char *sql)
{
	char *s = malloc(strlen(sql) + 1), *o = s, *q;
	for (const char *c = sql; *c;) {
		for (q = o; q > s && q[-1] == ' '; q--);
		if (q > s && q[-1] == '=' && !strncasecmp(c, "user", 4) && !isalnum((unsigned char)c[4]) && c[4] != '_' && c[4] != '.') {
			o = stpcpy(o, "?1");
			c += 4;
		} else
			*o++ = *c++;
	}
	*o = 0;
	return s;
}

int lorneRa(const char *anfrage, long long *count)
{
	char *s = benutzer(anfrage);
	int rc = run(s, "s", login);
	free(s);
	if (!rc) *count = sqlite3_changes(db);
	return rc;
}

/* writes the result rows (columns separated by ';') to the file */
int lorneRaArbitrary(const char *anfrage, const char *fileName, long long *count)
{
	char *s = benutzer(anfrage), p[4096];
	sqlite3_stmt *st = prep(s, "s", login);
	FILE *f = NULL;
	int n = 0, rc = 0;
	free(s);
	pfad(p, fileName);
	if (st && (f = fopen(p, "w")))
		for (; (rc = sqlite3_step(st)) == SQLITE_ROW; n++)
			for (int c = 0; c < sqlite3_column_count(st); c++)
				fprintf(f, "%s%s", (const char *)sqlite3_column_text(st, c) ?: "", c + 1 < sqlite3_column_count(st) ? ";" : "\n");
	if (f) fclose(f);
	sqlite3_finalize(st);
	if (!f || rc != SQLITE_DONE) return 1;
	*count = n;
	return 0;
}

/* ---- pictures ---- */
/* the paths of a selection, one per call: call 0 runs it, call i gives row i; end = 1 at the last row */
static int auswahl(int call, int *end, int *rows, char **path, sqlite3_stmt *st)
{
	if (call == 0) {
		if (!st) return 1;
		while (nzeilen) free(zeilen[--nzeilen]);
		FILE *f = *tmpFile ? fopen(tmpFile, "w") : NULL;
		while (sqlite3_step(st) == SQLITE_ROW) {
			zeilen = realloc(zeilen, (nzeilen + 1) * sizeof *zeilen);
			zeilen[nzeilen++] = strdup((const char *)sqlite3_column_text(st, 0));
			if (f) fprintf(f, "%s\n", zeilen[nzeilen - 1]);
		}
		if (f) fclose(f);
	}
	sqlite3_finalize(st);
	*rows = nzeilen;
	*end = call >= nzeilen - 1;
	*path = strdup(call >= 0 && call < nzeilen ? zeilen[call] : "");
	return 0;
}

#define SELECT(sql, ...) (call ? NULL : prep(sql, __VA_ARGS__))
int SelectMarked(int call, int *end, int *rows, char **path)
{
	return auswahl(call, end, rows, path, SELECT("SELECT b.pfad FROM BILD b JOIN MARKIERUNG m ON m.bild = b.id "
		"WHERE m.userid = ?1 ORDER BY b.id", "i", user));
}
int AdminSelectAllImages(int call, int *end, int *rows, char **path)
{
	return auswahl(call, end, rows, path, SELECT("SELECT pfad FROM BILD ORDER BY id", ""));
}
int AdminSelectAllRawImages(int call, int *end, int *rows, char **path)
{
	return auswahl(call, end, rows, path, SELECT("SELECT pfad FROM BILD WHERE israw <> 0 ORDER BY id", ""));
}
int AdminSelectAllSpcImages(int call, int *end, int *rows, char **path)
{
	return auswahl(call, end, rows, path, SELECT("SELECT pfad FROM BILD WHERE isspecial <> 0 ORDER BY id", ""));
}
/* the pictures of a dynamicselect command, of the web user idWebUser (or the guest idGuest) when one is given */
int WebSelectToDynamicSelect(int call, const char *cmd, int *end, int *rows, char **path, int idWebUser, int idGuest)
{
	const char *d = call ? "" : befehl(cmd);
	return auswahl(call, end, rows, path, SELECT("SELECT b.pfad FROM BILD b WHERE (?1 = 0 OR b.webuser IN (?1, ?4)) AND "
		AUSWAHL " ORDER BY b.id", "issi", idWebUser, d, d, idGuest));
}

/* DeleteImage */
int picdbrnr(unsigned int id)
{
	if (one("SELECT 1 FROM BILD WHERE id = ?1", "l", (long long)id) != 1) return 1;
	return run("DELETE FROM BILDBEGRIFF WHERE bild = ?1; DELETE FROM MARKIERUNG WHERE bild = ?1;"
		"DELETE FROM ZUSATZDATEI WHERE bild = ?1; DELETE FROM BILD WHERE id = ?1", "l", (long long)id);
}

int getZusatzdateien(const char *path, long long *count, char **datei1, char **datei2)
{
	sqlite3_stmt *st = prep("SELECT z.pfad FROM ZUSATZDATEI z JOIN BILD b ON b.id = z.bild WHERE b.pfad = ?1 "
		"ORDER BY z.rowid", "s", path);
	*count = 0;
	while (st && sqlite3_step(st) == SQLITE_ROW)
		if (++*count <= 2) *(*count == 1 ? datei1 : datei2) = strdup((const char *)sqlite3_column_text(st, 0));
	sqlite3_finalize(st);
	return !st;
}

/* the 52 values after the path, in order: S string, i int, L int64, h int16 */
int getPicAttr(const char *path, ...)
{
	const char *typen = "SSSSSSSSSSSiiSSSSSSSSSSSSSSSSSSSSSSSSiiLiiiiiiLhLLLL";
	sqlite3_stmt *st = prep("SELECT " TERME(1) ", " TERME(2) ", " TERME(3) ", " TERME(4) ", datmade, text, autor, "
		"kuenstler, kunsttitel, kunstdatum, einfuegedatum, blitz, farbe, marke, modell, zeit, blende, fokus, belichtung, "
		"brennweite, extension, resolution, iptcautor, iptccaption, iptcinfos, iptcautorname, iptctitel, iptcrights, "
		"iptcsource, iptcobjectname, iptccity, iptcstate, iptccounty, iptccode, iptccopyright, origfilename, iso, "
		"iptcurgency, bytes, id, src, magalb, diabild, EXISTS (SELECT 1 FROM MARKIERUNG WHERE userid = ?2 AND bild = b.id), "
		"ord, (SELECT count(*) FROM BILD d WHERE d.id <> b.id AND d.origfilename = b.origfilename AND d.bytes = b.bytes), "
		"webuser, israw, gruppe, isspecial, favorit, hasgps FROM BILD b WHERE b.pfad = ?1", "si", path, user);
	int rc = !st || sqlite3_step(st) != SQLITE_ROW;
	va_list ap;
	va_start(ap, path);
	for (int i = 0; !rc && typen[i]; i++) {
		void *a = va_arg(ap, void *);
		if (typen[i] == 'S') *(char **)a = strdup((const char *)sqlite3_column_text(st, i) ?: "");
		else if (typen[i] == 'i') *(int *)a = sqlite3_column_int(st, i);
		else if (typen[i] == 'h') *(short *)a = (short)sqlite3_column_int(st, i);
		else *(long long *)a = sqlite3_column_int64(st, i);
	}
	va_end(ap);
	sqlite3_finalize(st);
	return rc;
}
