; Renvonix Design hatch patterns. A pattern is
; *ID
; name
; categories (comma separated)
; then one line per hatch line: angle,x origin,y origin,delta x,delta y[,dash lengths] (mm)
*ANSI31
ANSI31, ANSI Iron, Brick, Stone
Material
45,0,0,0,3.175
*ANSI32
ANSI32, ANSI Steel
Material
45,0,0,0,9.525
45,4.49,0,0,9.525
*ANSI33
ANSI33, ANSI Bronze, Brass, Copper
Material
45,0,0,0,6.35
45,4.49,0,0,6.35,3.175,-1.5875
*ANSI37
ANSI37, ANSI Lead, Zinc, Magnesium, Sound/Heat/Elec Insulation
Material
45,0,0,0,3.175
135,0,0,0,3.175
*ISO_STEEL
ISO (Steel), ISO Steel
Material
45,0,0,0,3
