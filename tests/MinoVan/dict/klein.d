6
Haus/E
Tisch/E
Baum/E
Berlin
schön/E
groß/E
