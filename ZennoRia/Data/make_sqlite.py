# Builds Catalog.sqlite and HighTempData.sqlite beside this script (python3, standard library only).
import sqlite3, os, math
D=os.path.dirname(os.path.abspath(__file__))
for f in ('Catalog.sqlite','HighTempData.sqlite'):
    p=os.path.join(D,f)
    if os.path.exists(p): os.remove(p)

c=sqlite3.connect(os.path.join(D,'Catalog.sqlite'))
c.executescript('''
CREATE TABLE Version (ID INTEGER NOT NULL, Description TEXT);
INSERT INTO Version VALUES (1, 'Sample catalog');
CREATE TABLE PAWedges (
  PartNo TEXT NOT NULL, Manufacturer TEXT, Angle REAL, Height REAL, Length REAL, Width REAL,
  Velocity REAL, Xt REAL, Z REAL, Radius REAL, RoofAngle REAL, Material TEXT);
CREATE TABLE PATransducers (
  PartNo TEXT NOT NULL, Manufacturer TEXT, Frequency REAL, TotalElements INTEGER, ElementPitch REAL,
  ElementWidth REAL, ElementPassiveWidth REAL, Axis2TotalElements INTEGER, Axis2ElementPitch REAL);
CREATE TABLE MaterialTable (Name TEXT NOT NULL, VelocityLong REAL, VelocityShear REAL, Density REAL, MaterialUser BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE EDTCDropTable (PA BOOLEAN NOT NULL, Velocity INTEGER NOT NULL, Frequency REAL NOT NULL, DBDrop REAL);
''')
# Wedges: angle (deg), height at the first element, length, width (mm), velocity (mm/us)
wedges=[
 ('PW16-N55S','Generic',36.1,8.0,30.0,23.0,2.33,6.0,5.0,0,0,'Rexolite'),
 ('PW16-N60S','Generic',39.0,8.5,31.0,23.0,2.33,6.0,5.0,0,0,'Rexolite'),
 ('PW16-0L','Generic',0.0,10.0,28.0,23.0,2.33,4.0,5.0,0,0,'Rexolite'),
 ('PW32-N55S','Generic',36.1,12.0,48.0,30.0,2.33,8.0,6.0,0,0,'Rexolite'),
 ('PW64-N55S','Generic',36.1,20.0,62.0,40.0,2.33,10.0,8.0,0,0,'Rexolite'),
 ('PW64-0L','Generic',0.0,20.0,58.0,40.0,2.33,10.0,8.0,0,0,'Rexolite'),
 ('PW16-N55S-HT','Generic',36.0,12.0,40.0,30.0,2.45,6.0,5.0,0,0,'Polyimide'),
]
c.executemany('INSERT INTO PAWedges VALUES (?,?,?,?,?,?,?,?,?,?,?,?)', wedges)
# Transducers: frequency (MHz), elements and pitch, element width and length (mm), rows of a matrix array
transducers=[
 ('PT5-16L','Generic',5.0,16,0.6,0.5,10.0,1,0.6),
 ('PT5-32L','Generic',5.0,32,0.6,0.5,10.0,1,0.6),
 ('PT5-64L','Generic',5.0,64,0.6,0.5,10.0,1,0.6),
 ('PT2-32L','Generic',2.25,32,1.0,0.9,12.0,1,1.0),
 ('PT10-64L','Generic',10.0,64,0.3,0.25,7.0,1,0.3),
 ('PT4-32x2M','Generic',4.0,32,1.0,0.9,5.0,2,2.5),
]
c.executemany('INSERT INTO PATransducers VALUES (?,?,?,?,?,?,?,?,?)', transducers)
mats=[('Steel',5.92,3.23,7.85,0),('Stainless Steel',5.74,3.10,7.90,0),('Aluminum',6.32,3.13,2.70,0),
      ('Cast Iron',4.60,2.60,7.20,0),('Copper',4.66,2.26,8.90,0),('Titanium',6.10,3.12,4.50,0),
      ('Rexolite',2.33,1.16,1.05,0),('Water',1.48,0.0,1.00,0)]
c.executemany('INSERT INTO MaterialTable VALUES (?,?,?,?,?)', mats)
c.executemany('INSERT INTO EDTCDropTable VALUES (?,?,?,?)', [(0,1,f,-6.0) for f in (1.0,2.25,5.0,10.0)])
c.commit(); c.close()

# High-temperature wedge solutions: a square grid of cells over the wedge side view (X, Y in mm
# from the wedge's back-bottom corner, either sign), temperature T (deg C) falling off from the hot
# contact face with the distance |Y|, and the longitudinal velocity V (m/s) of the wedge at that
# temperature.
h=sqlite3.connect(os.path.join(D,'HighTempData.sqlite'))
h.executescript('''
CREATE TABLE Version (ID INTEGER NOT NULL, Description TEXT);
INSERT INTO Version VALUES (1, 'Sample high temperature catalog');
CREATE TABLE HighTempCells (PartNo TEXT NOT NULL, TempAir REAL NOT NULL, TempPiece REAL NOT NULL, CellData TEXT NOT NULL);
''')
part, length, height, v20 = 'PW16-N55S-HT', 40.0, 30.0, 2450.0
def cells(tair, tpiece):
    out=['<Cells WedgePartNo="%s" TemperaturePiece="%g" TemperatureAir="%g" GridType="Square" SpacingX="1" SpacingY="1">' % (part, tpiece, tair)]
    n=int(length+5); m=int(height+5)
    for x in range(-n, n+1):
        for y in range(-m, m+1):
            t = tair + (tpiece - tair) * math.exp(-abs(y) / 12.0)
            v = v20 - 1.9 * (t - 20.0)
            out.append('<C T="%.1f" V="%.1f" X="%d" Y="%d" />' % (t, v, x, y))
    out.append('</Cells>')
    return ''.join(out)
for tair,tp in [(20,100),(20,200),(20,300)]:
    h.execute('INSERT INTO HighTempCells VALUES (?,?,?,?)', (part, tair, tp, cells(tair,tp)))
h.commit(); h.close()
