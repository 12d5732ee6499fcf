UTF-8
haus|2
(Substantiv)|Haus|Gebäude|Heim (ugs.)
(Substantiv)|Familie|Geschlecht
schön|1
(Adjektiv)|schön|hübsch|reizend
