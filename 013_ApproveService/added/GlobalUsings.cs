// Added for the build: Activity in the server code is the workflow activity
// (System.Activities), not System.Diagnostics.Activity that a referenced package also brings in.
global using Activity = System.Activities.Activity;
