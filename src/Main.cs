// Starts the program with one top-level call, _SmallBasicProgram._Main.
_SmallBasicProgram._Main();
