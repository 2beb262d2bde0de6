// Blank placeholder effect: no shader runs.
