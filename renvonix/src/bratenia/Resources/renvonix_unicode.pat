; Renvonix Design hatch patterns. A pattern is
; *name
; ID
; categories (comma separated)
; then one line per hatch line: angle,x origin,y origin,delta x,delta y[,dash lengths] (mm)
*ANSI31, ANSI Iron, Brick, Stone
ANSI31
Material
45,0,0,0,3.175
*ANSI32, ANSI Steel
ANSI32
Material
45,0,0,0,9.525
45,4.49,0,0,9.525
*ANSI33, ANSI Bronze, Brass, Copper
ANSI33
Material
45,0,0,0,6.35
45,4.49,0,0,6.35,3.175,-1.5875
*ANSI37, ANSI Lead, Zinc, Magnesium, Sound/Heat/Elec Insulation
ANSI37
Material
45,0,0,0,3.175
135,0,0,0,3.175
*ISO (Steel), ISO Steel
ISO_STEEL
Material
45,0,0,0,3
