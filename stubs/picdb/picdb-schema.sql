-- Stand-in for the database of picdb.dll (the mivenia picture database engine): the tables libpicdb.so works on.
CREATE TABLE USER(id INTEGER PRIMARY KEY, login TEXT UNIQUE NOT NULL, passwort TEXT NOT NULL,
  quiet INTEGER NOT NULL DEFAULT 0, nachnamezuerst INTEGER NOT NULL DEFAULT 0);
CREATE TABLE RECHT(userid INTEGER NOT NULL REFERENCES USER(id), recht TEXT NOT NULL, PRIMARY KEY(userid, recht));
CREATE TABLE BILD(id INTEGER PRIMARY KEY, pfad TEXT UNIQUE NOT NULL, datmade TEXT, text TEXT, autor TEXT, kuenstler TEXT,
  kunsttitel TEXT, kunstdatum TEXT, einfuegedatum TEXT, blitz INTEGER DEFAULT 0, farbe INTEGER DEFAULT 1, marke TEXT,
  modell TEXT, zeit TEXT, blende TEXT, fokus TEXT, belichtung TEXT, brennweite TEXT, extension TEXT, resolution TEXT,
  iptcautor TEXT, iptccaption TEXT, iptcinfos TEXT, iptcautorname TEXT, iptctitel TEXT, iptcrights TEXT, iptcsource TEXT,
  iptcobjectname TEXT, iptccity TEXT, iptcstate TEXT, iptccounty TEXT, iptccode TEXT, iptccopyright TEXT,
  origfilename TEXT, iso TEXT, iptcurgency INTEGER DEFAULT 0, bytes INTEGER DEFAULT 0, src INTEGER DEFAULT 0,
  magalb INTEGER DEFAULT 0, diabild INTEGER DEFAULT 0, ord INTEGER DEFAULT 0, webuser INTEGER DEFAULT 0,
  israw INTEGER DEFAULT 0, gruppe INTEGER DEFAULT 0, isspecial INTEGER DEFAULT 0, favorit INTEGER DEFAULT 0,
  hasgps INTEGER DEFAULT 0);
-- extra files of a picture (raw, sidecar)
CREATE TABLE ZUSATZDATEI(bild INTEGER NOT NULL REFERENCES BILD(id), pfad TEXT NOT NULL);
-- terms: typ 1 Schlagwort, 2 Kategorie, 3 Ort, 4 Person ("Vorname,Nachname"); vater = Oberbegriff, basis = synonym of
CREATE TABLE BEGRIFF(id INTEGER PRIMARY KEY, typ INTEGER NOT NULL, name TEXT NOT NULL COLLATE NOCASE,
  vater INTEGER REFERENCES BEGRIFF(id), basis INTEGER REFERENCES BEGRIFF(id), UNIQUE(typ, name));
CREATE TABLE BILDBEGRIFF(bild INTEGER NOT NULL REFERENCES BILD(id), begriff INTEGER NOT NULL REFERENCES BEGRIFF(id),
  PRIMARY KEY(bild, begriff) ON CONFLICT IGNORE);
-- the reorganised trees (DBReorg*): a picture of term "begriff" counts for "vorfahr" (itself, its Oberbegriffe, its basis)
CREATE TABLE BAUM(begriff INTEGER NOT NULL, vorfahr INTEGER NOT NULL, PRIMARY KEY(begriff, vorfahr) ON CONFLICT IGNORE);
-- a picture marked again counts as found (lorneRa) and stays marked once
CREATE TABLE MARKIERUNG(userid INTEGER NOT NULL, bild INTEGER NOT NULL, PRIMARY KEY(userid, bild) ON CONFLICT REPLACE);
-- plain views for the queries users write (select BildID from SCHLAGWORT where BildID = SCHLAGWORT.bild AND ...)
CREATE VIEW SCHLAGWORT AS SELECT bb.bild AS bild, g.name AS name FROM BILDBEGRIFF bb JOIN BEGRIFF g ON g.id = bb.begriff WHERE g.typ = 1;
CREATE VIEW KATEGORIE AS SELECT bb.bild AS bild, g.name AS name FROM BILDBEGRIFF bb JOIN BEGRIFF g ON g.id = bb.begriff WHERE g.typ = 2;
CREATE VIEW ORT AS SELECT bb.bild AS bild, g.name AS name FROM BILDBEGRIFF bb JOIN BEGRIFF g ON g.id = bb.begriff WHERE g.typ = 3;
CREATE VIEW PERSON AS SELECT bb.bild AS bild, substr(g.name, 1, instr(g.name, ',') - 1) AS vorname,
  substr(g.name, instr(g.name, ',') + 1) AS nachname FROM BILDBEGRIFF bb JOIN BEGRIFF g ON g.id = bb.begriff WHERE g.typ = 4;
-- the pictures a term stands for, through the reorganised trees
CREATE VIEW TREFFER AS SELECT bb.bild AS bild, g.id AS begriff, g.typ AS typ, g.name AS name
  FROM BILDBEGRIFF bb JOIN BAUM z ON z.begriff = bb.begriff JOIN BEGRIFF g ON g.id = z.vorfahr;
