-- Stand-in for the database of picdb.dll: a small sample database (loaded by libpicdb.so into a new database file).
-- Users: admin/admin (all rights), anna/anna (keyword tree only, persons by last name), gast/gast (no rights).
INSERT INTO USER(id, login, passwort, quiet, nachnamezuerst) VALUES
  (1, 'admin', 'admin', 0, 0), (2, 'anna', 'anna', 1, 1), (3, 'gast', 'gast', 0, 0);
INSERT INTO RECHT VALUES (1, 'CLASSIC-ADM-DBReorg'), (1, 'CLASSIC-USR-Schlagwortbaum'), (1, 'CLASSIC-USR-Kategoriebaum'),
  (1, 'CLASSIC-USR-Ortbaum'), (2, 'CLASSIC-USR-Schlagwortbaum');
-- terms: 1 Schlagwort, 2 Kategorie, 3 Ort, 4 Person; vater = Oberbegriff, basis = the term a synonym stands for
INSERT INTO BEGRIFF(id, typ, name, vater, basis) VALUES
  (1, 1, 'Tiere', NULL, NULL), (2, 1, 'Hund', 1, NULL), (3, 1, 'Dackel', 2, NULL), (4, 1, 'Katze', 1, NULL),
  (5, 1, 'Urlaub', NULL, NULL), (6, 1, 'Strand', 5, NULL), (7, 1, 'Natur', NULL, NULL), (8, 1, 'Synonyme', NULL, NULL),
  (9, 1, 'Köter', 8, 2),
  (20, 2, 'Familie', NULL, NULL), (21, 2, 'Reisen', NULL, NULL), (22, 2, 'Fernreisen', 21, NULL),
  (23, 2, 'Synonyme', NULL, NULL), (24, 2, 'Trips', 23, 21),
  (30, 3, 'Deutschland', NULL, NULL), (31, 3, 'Bayern', 30, NULL), (32, 3, 'München', 31, NULL),
  (33, 3, 'Hamburg', 30, NULL), (34, 3, 'Italien', NULL, NULL), (35, 3, 'Rom', 34, NULL),
  (36, 3, 'Synonyme', NULL, NULL), (37, 3, 'Monaco di Baviera', 36, 32),
  (40, 4, 'Anna,Schmidt', NULL, NULL), (41, 4, 'Max,Müller', NULL, NULL), (42, 4, 'Lisa,Weber', NULL, NULL);
INSERT INTO BILD(id, pfad, datmade, einfuegedatum, text, autor, marke, modell, zeit, blende, fokus, belichtung, brennweite,
  extension, resolution, iptccity, iptccopyright, origfilename, iso, bytes, israw, isspecial, webuser, favorit, hasgps) VALUES
  (1, '/bilder/2019/dackel.jpg', '2019-06-01 10:12:00', '2019-06-10', 'Waldi im Garten', 'Anna Schmidt', 'Nikon', 'D750',
   '1/250', 'f/8', 'auto', 'Mehrfeld', '50 mm', 'jpg', '6016x4016', 'München', 'Anna Schmidt', 'DSC_0001.JPG', '200', 812345, 0, 0, 1, 1, 1),
  (2, '/bilder/2019/katze.jpg', '2019-08-12 18:30:00', '2019-08-20', 'Minka', 'Max Müller', 'Canon', 'EOS 80D',
   '1/60', 'f/4', 'auto', 'Spot', '35 mm', 'jpg', '6000x4000', 'Hamburg', 'Max Müller', 'IMG_1234.JPG', '800', 655000, 0, 0, 2, 0, 0),
  (3, '/bilder/2020/strand.jpg', '2020-07-20 12:00:00', '2020-08-01', 'Am Strand', 'Lisa Weber', 'Nikon', 'D750',
   '1/1000', 'f/11', 'auto', 'Mehrfeld', '24 mm', 'jpg', '6016x4016', 'Rom', 'Lisa Weber', 'DSC_0100.JPG', '100', 901000, 0, 0, 1, 1, 1),
  (4, '/bilder/2020/rom.jpg', '2020-07-21 09:45:00', '2020-08-01', 'Kolosseum', 'Lisa Weber', 'Nikon', 'D750',
   '1/500', 'f/8', 'auto', 'Mehrfeld', '24 mm', 'jpg', '6016x4016', 'Rom', 'Lisa Weber', 'DSC_0101.JPG', '100', 887000, 0, 0, 1, 0, 1),
  (5, '/bilder/2021/hund.nef', '2021-03-03 15:20:00', '2021-03-05', 'Bello', 'Max Müller', 'Nikon', 'Z6',
   '1/125', 'f/5.6', 'auto', 'Mehrfeld', '85 mm', 'nef', '6048x4024', 'München', 'Max Müller', 'DSC_0500.NEF', '400', 24500000, 1, 0, 2, 0, 0),
  (6, '/bilder/2021/wald.jpg', '2021-10-10 11:11:00', '2021-10-12', 'Herbstwald', 'Anna Schmidt', 'Canon', 'EOS 80D',
   '1/30', 'f/16', 'manuell', 'Mehrfeld', '18 mm', 'jpg', '6000x4000', '', 'Anna Schmidt', 'IMG_2000.JPG', '100', 1200000, 0, 1, 1, 0, 0),
  (7, '/bilder/kopien/dackel.jpg', '2019-06-01 10:12:00', '2022-01-15', 'Waldi im Garten (Kopie)', 'Anna Schmidt', 'Nikon', 'D750',
   '1/250', 'f/8', 'auto', 'Mehrfeld', '50 mm', 'jpg', '6016x4016', 'München', 'Anna Schmidt', 'DSC_0001.JPG', '200', 812345, 0, 0, 1, 0, 1);
INSERT INTO BILDBEGRIFF VALUES (1, 3), (1, 20), (1, 32), (1, 40), (2, 4), (2, 20), (2, 33), (2, 41),
  (3, 6), (3, 5), (3, 21), (3, 35), (3, 40), (3, 42), (4, 5), (4, 22), (4, 35), (4, 42),
  (5, 9), (5, 37), (5, 41), (6, 7), (6, 31), (7, 3), (7, 32);
INSERT INTO ZUSATZDATEI VALUES (4, '/bilder/2020/rom.xmp'), (4, '/bilder/2020/rom.nef'), (5, '/bilder/2021/hund.xmp');
-- admin has marked the dog and the beach picture
INSERT INTO MARKIERUNG VALUES (1, 1), (1, 3);
