/*
 * Static actor-selection and movement helpers on an Actor3 subclass, coordinated through two
 * shared flags, GameScreen.HasCutscene and SearchActive. Each Run...Step method goes ahead only
 * when both flags are true. It asks one finder for an actor and asks a second finder if the first
 * returns null. It stores any result in GameScreen.ActiveBoss, then either writes Actor.Attempts
 * and stops when the player's HitPoints or Action hit a cut-off, or advances the player with
 * ApplyFrame, ApplyFrameAt or LoadRouteStep and rewrites SearchActive. The finders scan
 * GameScreen.ActorList in order and return the first actor that passes group, leader, state and
 * protection tests on one side of DistanceLimit; the ApplyCheckedGate methods test
 * GameClient.Map.Active against fixed code sets before changing the flags and posting a message,
 * and the TryStep methods snap the player onto a target lying within a multiple of MoveSpeed.
 */
using System;using System.Collections;using System.Collections.Generic;using UnityEngine;public class ActorSearch : Actor3{
/// <summary>
/// Clears both flags, so every Run...Step method returns at once until something sets HasCutscene
/// and SearchActive back to true.
/// </summary>
public static void ClearRunFlags(){
GameScreen.HasCutscene=false;
SearchActive=false;
}
/// <summary>
/// IsCommandKeyF returns false on both of its paths, so the held branch is never taken. Each call
/// ends in ArmGateSetSearchThree, which sets HasCutscene true and SearchActive false, and then
/// shows the changed message.
/// </summary>
public static void ApplyCheckedGateOn(){
if(IsCommandKeyF()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ArmGateSetSearchThree();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Returns the first actor in GameScreen.ActorList, scanning from index 0, that passes every filter
/// and lies at or beyond DistanceLimit. It is the first far actor in list order, not the farthest
/// one. Here the player group must be above 0, the exception group is 8, and a protected actor
/// needs HitPoints above 1. Returns null when nothing matches or when anything in the scan throws.
/// </summary>
public static Actor3 FindFarCandidateFromFirst(){
try{
Actor3 target=null;
// The player's group and leader identifier are read once before the loop. An absent leader becomes
// -1, so two leaderless actors compare as sharing a leader.
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.Size();i++){
// Direct cast: an element that is not an Actor3 throws InvalidCastException, which ends the whole
// scan with null rather than skipping that one element.
Actor3 d=(Actor3)GameScreen.ActorList.ElementAt(i);
// Null slots are skipped, and the player's own entry is skipped by matching Identifier, not by
// reference.
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
// With a player group of 0 or below, no actor can pass, so the method returns null.
if(a>0){
// && binds tighter than ||, so this reads e!=a || (e==8 && c!=h). An actor outside the player's
// group passes; one inside it passes only when that group is the exception group and its leader
// differs. Example: player in group 8 with leader 12 and an actor in group 8 with leader 30
// passes; with leader 12 the actor is rejected.
if(e!=a||e==8&&c!=h){
// Group -1, or any State other than 0, excludes the actor even after the group test passed.
if(e!=-1&&d.State==0){
// Unprotected actors always pass; a protected one needs HitPoints above 1 here.
if(!d.IsProtected||d.HitPoints>1){
// With DistanceLimit at 140, a distance of 140 qualifies and 139 does not.
if(f>=DistanceLimit){
target=d;
// Every Run...Step method assigns UsedFallbackTarget right after each finder call, so the value
// written here is replaced there.
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Same effect as ClearRunFlags: both flags false.
/// </summary>
public static void ResetSearchState(){
GameScreen.HasCutscene=false;
SearchActive=false;
}
/// <summary>
/// IsCommandKeyQ evaluates to false for every code, so this always calls ClearGateFlags, clearing
/// both flags, and shows the changed message.
/// </summary>
public static void ApplyCheckedGateOff(){
if(IsCommandKeyQ()){
GameScreen.HasCutscene=false;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ClearGateFlags();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Prefers the first near actor from index 1 (FindNearPrimarySecondary). If there is none, it takes
/// the first far actor from index 1 via FindNearCandidateFromSecondThird and records the fallback
/// in UsedFallbackTarget. A found actor becomes ActiveBoss even when the player check below ends
/// the step.
/// </summary>
public static void RunAlternateSearchAndMove(){
// Both flags must be true; clearing either one makes every Run...Step method do nothing.
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearPrimarySecondary();
UsedFallbackTarget=false;
PreferSecondary=true;
// The fallback runs on any null, including a primary finder that threw.
if(a==null){
a=FindNearCandidateFromSecondThird();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
// A player at 0 or fewer hit points, or with Action 0, ends the step with Attempts set to 1 and
// SearchActive left unchanged.
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==0){
Actor.Attempts=1;
return;
}
// Otherwise the player is advanced with ApplyFrame(5) and SearchActive stays true, so the next
// call searches again.
GameScreen.Player.ApplyFrame(5);
SearchActive=true;
}
}
/// <summary>
/// HasCutscene true with SearchActive false still blocks the Run steps, since both flags must be
/// true.
/// </summary>
public static void EnableGateAndStop(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// Stores the target on the player, then measures from the current position. If that distance is
/// below three times MoveSpeed, the player is placed exactly on the target; otherwise IsBlocked is
/// set. Example: distance 20 with MoveSpeed 8 gives a limit of 24, so the player snaps; at distance
/// 30 IsBlocked is set. The result is true when the starting distance is 0.
/// </summary>
public static bool TryStepActorOneWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
// a is taken before any move, so the return value describes the starting position, not where the
// player ends up.
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
// This second measurement uses the target just written into TargetOffsetX and TargetOffsetY, so it
// compares the same pair of points as a.
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*3){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
// A successful snap does not reset IsBlocked; the flag keeps whatever value it had before.
GameScreen.Player.IsBlocked=true;
}
return a==0;
}
/// <summary>
/// IsCommandKeyQ is false for every code, so the call always goes to ClearGateAndOpen (HasCutscene
/// true, SearchActive false) and then shows the changed message.
/// </summary>
public static void ApplyCheckedGateRetreat(){
if(IsCommandKeyQ()){
GameScreen.HasCutscene=false;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ClearGateAndOpen();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Sets SearchActive but clears HasCutscene, so the Run steps still return at once until
/// HasCutscene is set again.
/// </summary>
public static void ArmSearchForNextStep(){
GameScreen.HasCutscene=false;
SearchActive=true;
}
/// <summary>
/// Same filter chain as FindFarCandidateFromFirst, but the scan starts at index 1 via Get, so the
/// list's first entry is never considered. The player group must exceed 1, the exception group is
/// 5, protected actors need HitPoints above 1, and only actors at or beyond DistanceLimit match.
/// </summary>
public static Actor3 FindFarCandidateFromSecond(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.Size();i++){
Actor3 d=(Actor3)GameScreen.ActorList.Get(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
// A player in group 1 or below always gets null from this finder.
if(a>1){
if(e!=a||e==5&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Tries the first near actor (FindNearCandidateFromFirst), then the first far one
/// (FindFarCandidateFromFirst); both are recorded with UsedFallbackTarget false. On success it
/// applies frame 0 and clears SearchActive, so one successful step turns off further steps until
/// the flag is set again.
/// </summary>
public static void RunPrimarySearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearCandidateFromFirst();
UsedFallbackTarget=false;
PreferSecondary=true;
if(a==null){
a=FindFarCandidateFromFirst();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
// Stops with Attempts 1 when the player's HitPoints are 1 or below or Action is 6.
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==6){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrame(0);
SearchActive=false;
}
}
/// <summary>
/// Near scan from index 1, with fallback to the far scan from index 1. Ends with Attempts 0 when
/// HitPoints are 0 or below or Action is 5; otherwise calls LoadRouteStep(6) and keeps SearchActive
/// true for the next call.
/// </summary>
public static void RunSecondarySearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearCandidateFromSecond();
UsedFallbackTarget=false;
PreferSecondary=true;
if(a==null){
a=FindNearCandidateFromSecondThird();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==5){
Actor.Attempts=0;
return;
}
GameScreen.Player.LoadRouteStep(6);
SearchActive=true;
}
}
/// <summary>
/// Same effect as EnableGateAndStop.
/// </summary>
public static void EnableGateAndClearSearch(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// Same snap rule as TryStepActorOneWay, with a limit of five times MoveSpeed. When the snap fails
/// it clears IsBlocked instead of setting it. The result is true only when the starting distance
/// was 0.
/// </summary>
public static bool TryStepActorTwoWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*5){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=false;
}
return a==0;
}
/// <summary>
/// The primary, FindFarCandidateRestrictedH, matches actors inside DistanceLimit, and
/// FindFarCandidateScanAll is the far fallback; PreferSecondary is set false. Success applies
/// ApplyFrameAt(7) and clears SearchActive.
/// </summary>
public static void RunTertiarySearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateRestrictedH();
UsedFallbackTarget=false;
PreferSecondary=false;
if(a==null){
a=FindFarCandidateScanAll();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
// HitPoints 0 or below, or Action 4, stops the step with Attempts 1.
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==4){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrameAt(7);
SearchActive=false;
}
}
/// <summary>
/// HasCutscene true, SearchActive false; the Run steps stay idle.
/// </summary>
public static void ResetGateOpen(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// The snap limit is MoveSpeed times 0, so the player moves only when Distance reports a value
/// below zero; otherwise IsBlocked is cleared. Returns true when the starting distance is nonzero.
/// </summary>
public static bool TryStepActorZeroWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*0){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=false;
}
return a!=0;
}
/// <summary>
/// IsCommandKeyC is true for any code outside its five-value set; such codes set HasCutscene true
/// and show the held message. A listed code instead calls ArmSearchForNextStep, which clears
/// HasCutscene and sets SearchActive.
/// </summary>
public static void ApplyCheckedGateHold(){
if(IsCommandKeyC()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ArmSearchForNextStep();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// First actor from index 0 at or beyond DistanceLimit. Needs a player group above 1, uses
/// exception group 6, and requires HitPoints above 1 of protected actors. Several Run steps use it
/// as their fallback.
/// </summary>
public static Actor3 FindFarCandidateScanAll(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.Count();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==6&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Clears both flags.
/// </summary>
public static void DisarmSearch(){
GameScreen.HasCutscene=false;
SearchActive=false;
}
/// <summary>
/// True when GameClient.Map.Active equals one of the five listed codes, false for any other
/// value.
/// </summary>
public static bool IsCommandKeyA(){
int a=GameClient.Map.Active;
if(a==-82||a==121||a==189||a==-154||a==81){
return true;
}
return false;
}
/// <summary>
/// Near counterpart of FindFarCandidateFromFirst: first actor from index 0 closer than
/// DistanceLimit. The player group must be above 0, the exception group is 6, and protected actors
/// pass with any HitPoints above 0. Example with the limit at 140: an actor at 139 matches, one at
/// 140 does not.
/// </summary>
public static Actor3 FindNearCandidateFromFirst(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.Length();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==6&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// First near actor from index 1, read via Get. The player group must exceed 1, the exception group
/// is 7, and protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindNearCandidateFromSecond(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.Size();i++){
Actor3 d=(Actor3)GameScreen.ActorList.Get(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==7&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// A code in IsCommandKeyP's set sets HasCutscene true and shows the held message. Any other code
/// calls ArmGateSetOpenTwo (HasCutscene false, SearchActive true).
/// </summary>
public static void ApplyCheckedGateSwitch(){
if(IsCommandKeyP()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ArmGateSetOpenTwo();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// HasCutscene true, SearchActive false; the Run steps stay idle.
/// </summary>
public static void ArmGateOpen(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// First near actor from index 0. The player group must be above 1, the exception group is 7, and
/// protected actors need HitPoints above 1.
/// </summary>
public static Actor3 FindSecondaryCandidateFromFirst(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==7&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Same flags as ArmGateOpen.
/// </summary>
public static void ArmGateOpenClear(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// The primary, FindFarCandidateSecondaryScan, returns a near actor from index 0; the fallback,
/// FindFarCandidateSecondaryScanC, returns a far one with the same exception group 3. Only the
/// fallback is flagged in UsedFallbackTarget. HitPoints 0 or below, or Action 4, stops with
/// Attempts 0; otherwise ApplyFrame(2) runs and SearchActive is cleared.
/// </summary>
public static void RunQuaternarySearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateSecondaryScan();
UsedFallbackTarget=false;
PreferSecondary=false;
if(a==null){
a=FindFarCandidateSecondaryScanC();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==4){
Actor.Attempts=0;
return;
}
GameScreen.Player.ApplyFrame(2);
SearchActive=false;
}
}
/// <summary>
/// Inverted test: false when Active is one of the five listed codes, true for every other value.
/// </summary>
public static bool IsCommandKeyB(){
int a=GameClient.Map.Active;
if(a==124||a==-36||a==110||a==-35||a==-43){
return false;
}
return true;
}
/// <summary>
/// Both flags false.
/// </summary>
public static void ClearGateFlags(){
GameScreen.HasCutscene=false;
SearchActive=false;
}
/// <summary>
/// First far actor from index 0. The player group must be above 0, the exception group is 6, and
/// protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindSecondaryCandidateScanAll(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==6&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Same as FindSecondaryCandidateScanAll except that the exception group is 7.
/// </summary>
public static Actor3 FindSecondaryFarCandidate(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==7&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// First near actor from index 0. The player group must be above 0, the exception group is 7, and
/// protected actors need HitPoints above 1. It is the primary finder for several Run steps.
/// </summary>
public static Actor3 FindNearCandidateRestricted(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==7&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// First near actor from index 1, read via Get. The player group must be above 0 and protected
/// actors need HitPoints above 1.
/// </summary>
public static Actor3 FindNearSecondaryRestricted(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.Get(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
// The group-1 clause is reached only when the actor shares the player's group. A player in group 1
// therefore accepts same-group actors with a different leader; players in other groups accept only
// outsiders.
if(e!=a||e==1&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Listed P codes set HasCutscene true and show the held message. Other codes call
/// ClearGateNoSearch, which leaves HasCutscene true and SearchActive false.
/// </summary>
public static void ApplyCheckedGateAlt(){
if(IsCommandKeyP()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ClearGateNoSearch();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// First far actor from index 1, read via Get. The player group must be above 0 and protected
/// actors need HitPoints above 1.
/// </summary>
public static Actor3 FindFarCandidateSecondary(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.Get(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
// The group-0 clause applies only when the actor shares the player's group, and that group is
// above 0 here, so only actors from another group pass.
if(e!=a||e==0&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Snap limit of five times MoveSpeed; IsBlocked is cleared when the target is too far. Returns
/// true when the starting distance is nonzero.
/// </summary>
public static bool TryStepActorThreeWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*5){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=false;
}
return a!=0;
}
/// <summary>
/// First actor from index 0, read via ElementAt, at or beyond DistanceLimit. The player group must
/// be above 1, the exception group is 4, and protected actors need HitPoints above 1.
/// </summary>
public static Actor3 FindNearCandidateScanAll(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.ElementAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==4&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// First actor from index 0 closer than DistanceLimit. The player group must be above 0, the
/// exception group is 4, and protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindFarCandidateRestrictedA(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==4&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// First near actor from index 1. The player group must be above 1, the exception group is 5, and
/// protected actors need HitPoints above 1.
/// </summary>
public static Actor3 FindNearCandidateSecondRestrictedB(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==5&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Snaps within twice MoveSpeed and clears IsBlocked otherwise. The return expression ends in
/// &amp;&amp; false, so it yields false for every input and only the position change carries
/// information.
/// </summary>
public static bool TryStepActorFourWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*2){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=false;
}
return a!=0&&false;
}
/// <summary>
/// False for the five listed codes, true for all others.
/// </summary>
public static bool IsCommandKeyC(){
int a=GameClient.Map.Active;
if(a==-115||a==83||a==45||a==119||a==159){
return false;
}
return true;
}
/// <summary>
/// The primary, FindFarCandidateRestrictedJ, is a near scan from index 0 that needs a player group
/// above 1; the fallback, FindFarCandidateSecondaryScanC, is a far scan. HitPoints 0 or below, or
/// Action 8, stops with Attempts 0; otherwise LoadRouteStep(7) runs and SearchActive is kept true.
/// </summary>
public static void RunSenarySearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateRestrictedJ();
UsedFallbackTarget=true;
PreferSecondary=false;
if(a==null){
a=FindFarCandidateSecondaryScanC();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==8){
Actor.Attempts=0;
return;
}
GameScreen.Player.LoadRouteStep(7);
SearchActive=true;
}
}
/// <summary>
/// First actor from index 0 closer than DistanceLimit. The player group must be above 0, the
/// exception group is 6, and protected actors need HitPoints above 0. Its filters match
/// FindNearCandidateFromFirst; only the list accessors and the UsedFallbackTarget value differ.
/// </summary>
public static Actor3 FindFarCandidateFromFirstLoop(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==6&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Near scan from index 0, then FindFarCandidateSecondary from index 1. Stops with Attempts 1 at
/// HitPoints 1 or below or Action 6; otherwise applies ApplyFrame(8) and keeps SearchActive true.
/// </summary>
public static void RunSeptenarySearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateFromFirstLoop();
UsedFallbackTarget=true;
PreferSecondary=false;
if(a==null){
a=FindFarCandidateSecondary();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==6){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrame(8);
SearchActive=true;
}
}
/// <summary>
/// Snap limit of three times MoveSpeed; IsBlocked is cleared when the snap fails. The result is
/// false for every input.
/// </summary>
public static bool TryStepActorFiveWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*3){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=false;
}
return a!=0&&false;
}
/// <summary>
/// First near actor from index 1, bounded by Count(). The player group must be above 1, the
/// exception group is 8, and protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindNearPrimarySecondary(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.Count();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==8&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Near scan from index 1 via FindNearCandidateRestrictedI, falling back to
/// FindFarCandidateScanAll; both paths flag UsedFallbackTarget true. Stops with Attempts 0 at
/// HitPoints 0 or below or Action 5; otherwise runs LoadRouteStep(1) and keeps SearchActive true.
/// </summary>
public static void RunOctarySearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearCandidateRestrictedI();
UsedFallbackTarget=true;
PreferSecondary=true;
if(a==null){
a=FindFarCandidateScanAll();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==5){
Actor.Attempts=0;
return;
}
GameScreen.Player.LoadRouteStep(1);
SearchActive=true;
}
}
/// <summary>
/// Far mirror of FindNearPrimarySecondary: the same index-1 scan, player group above 1 and
/// exception group 8, but only actors at or beyond DistanceLimit match.
/// </summary>
public static Actor3 FindFarCandidateFromSecondSecondary(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.Count();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==8&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Snap limit of twice MoveSpeed; IsBlocked is cleared when the snap fails. The expression ends in
/// || true, so the result is true for every input.
/// </summary>
public static bool TryStepActorSixWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*2){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=false;
}
return a==0||true;
}
/// <summary>
/// IsCommandKeyI evaluates to true for every code, so this always sets HasCutscene true and shows
/// the held message; ArmGateSetSearchTwo below is not reached.
/// </summary>
public static void ApplyCheckedGateLate(){
if(IsCommandKeyI()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ArmGateSetSearchTwo();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Near scan from index 0 with a player group above 1, falling back to the far scan
/// FindFarCandidateScanAll. Stops with Attempts 1 at HitPoints 1 or below or Action 7; otherwise
/// applies ApplyFrame(8) and clears SearchActive.
/// </summary>
public static void RunNonaSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindSecondaryCandidateFromFirst();
UsedFallbackTarget=false;
PreferSecondary=true;
if(a==null){
a=FindFarCandidateScanAll();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==7){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrame(8);
SearchActive=false;
}
}
/// <summary>
/// IsCommandKeyQ is false for every code, so this always calls ArmGateSearchHold and shows the
/// changed message. That call sets both flags true and so enables the Run steps.
/// </summary>
public static void ApplyCheckedGateLateTwo(){
if(IsCommandKeyQ()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ArmGateSearchHold();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Snap limit of eight times MoveSpeed; IsBlocked is set when the snap fails. Returns false for
/// every input.
/// </summary>
public static bool TryStepActorSevenWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*8){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a!=0&&false;
}
/// <summary>
/// True for the five listed codes, false otherwise.
/// </summary>
public static bool IsCommandKeyD(){
int a=GameClient.Map.Active;
if(a==82||a==-190||a==-141||a==-18||a==-47){
return true;
}
return false;
}
/// <summary>
/// Snap limit of five times MoveSpeed; IsBlocked is set when the snap fails. Returns false for
/// every input.
/// </summary>
public static bool TryStepActorEightWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*5){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a!=0&&false;
}
/// <summary>
/// False for the five listed codes, true otherwise.
/// </summary>
public static bool IsCommandKeyE(){
int a=GameClient.Map.Active;
if(a==-105||a==-109||a==57||a==-175||a==-134){
return false;
}
return true;
}
/// <summary>
/// First near actor from index 1. The player group must be above 1, the exception group is 3, and
/// protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindFarCandidateRestrictedC(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==3&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// First far actor from index 1, bounded by Length(). The player group must be above 0, the
/// exception group is 5, and protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindNearCandidateSecondaryLoop(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.Length();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==5&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// HasCutscene true, SearchActive false.
/// </summary>
public static void ClearGateAndOpen(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// Near scan from index 0 (FindNearCandidateRestricted), falling back to the far scan
/// FindNearCandidateScanAllB; both paths mark UsedFallbackTarget true. Stops with Attempts 1 at
/// HitPoints 1 or below or Action 5; otherwise applies ApplyFrame(1) and keeps SearchActive true.
/// </summary>
public static void RunDecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearCandidateRestricted();
UsedFallbackTarget=true;
PreferSecondary=false;
if(a==null){
a=FindNearCandidateScanAllB();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==5){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrame(1);
SearchActive=true;
}
}
/// <summary>
/// SearchActive true but HasCutscene false, so the Run steps still return at once.
/// </summary>
public static void ArmGateStopSearch(){
GameScreen.HasCutscene=false;
SearchActive=true;
}
/// <summary>
/// Sets both flags true. Of the flag setters here, only this one and ArmGateSearchHold leave the
/// Run steps able to proceed.
/// </summary>
public static void ArmGateRunSearch(){
GameScreen.HasCutscene=true;
SearchActive=true;
}
/// <summary>
/// Near scan from index 0, then the far scan FindNearCandidateSecondFromSecond from index 1. Stops
/// with Attempts 0 at HitPoints 0 or below or Action 3; otherwise runs LoadRouteStep(4) and keeps
/// SearchActive true.
/// </summary>
public static void RunUndecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearCandidateRestricted();
UsedFallbackTarget=true;
PreferSecondary=true;
if(a==null){
a=FindNearCandidateSecondFromSecond();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==3){
Actor.Attempts=0;
return;
}
GameScreen.Player.LoadRouteStep(4);
SearchActive=true;
}
}
/// <summary>
/// Near scan FindFarCandidateRestrictedG from index 0 with a player group above 1, then the far
/// scan from index 1. Stops with Attempts 1 at HitPoints 1 or below or Action 6; otherwise applies
/// ApplyFrame(0) and clears SearchActive.
/// </summary>
public static void RunDuodecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateRestrictedG();
UsedFallbackTarget=false;
PreferSecondary=false;
if(a==null){
a=FindNearCandidateFromSecondThird();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==6){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrame(0);
SearchActive=false;
}
}
/// <summary>
/// Near scan FindFarCandidateRestrictedH, then the far scan FindNearCandidateSecondaryB from index
/// 1. Stops with Attempts 0 at HitPoints 1 or below or Action 7; otherwise runs LoadRouteStep(3)
/// and clears SearchActive.
/// </summary>
public static void RunTridecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateRestrictedH();
UsedFallbackTarget=false;
PreferSecondary=true;
if(a==null){
a=FindNearCandidateSecondaryB();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==7){
Actor.Attempts=0;
return;
}
GameScreen.Player.LoadRouteStep(3);
SearchActive=false;
}
}
/// <summary>
/// The snap limit equals MoveSpeed itself; IsBlocked is set when the snap fails. Returns true when
/// the starting distance is nonzero. Example: with MoveSpeed 8, a distance of 8 is not below the
/// limit, so the player stays put and IsBlocked is set.
/// </summary>
public static bool TryStepActorNineWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*1){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a!=0;
}
/// <summary>
/// First far actor from index 0. The player group must be above 0, and with the group-0 clause only
/// actors outside the player's group pass. Protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindNearCandidateScanAllB(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==0&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Near scan FindFarCandidateRestrictedA from index 0, then the far scan FindFarCandidateSecondary
/// from index 1. Stops with Attempts 0 at HitPoints 0 or below or Action 6; otherwise applies
/// ApplyFrame(7) and clears SearchActive.
/// </summary>
public static void RunQuattuordecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateRestrictedA();
UsedFallbackTarget=false;
PreferSecondary=true;
if(a==null){
a=FindFarCandidateSecondary();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==6){
Actor.Attempts=0;
return;
}
GameScreen.Player.ApplyFrame(7);
SearchActive=false;
}
}
/// <summary>
/// HasCutscene false, SearchActive true; the Run steps stay idle.
/// </summary>
public static void ClearGateRunSearch(){
GameScreen.HasCutscene=false;
SearchActive=true;
}
/// <summary>
/// First far actor from index 1. The player group must be above 1, the exception group is 5, and
/// protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindNearCandidateSecondFromSecond(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==5&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Same flags as ClearGateRunSearch.
/// </summary>
public static void ResumeGateSearch(){
GameScreen.HasCutscene=false;
SearchActive=true;
}
/// <summary>
/// Both paths return false, so the result is false whatever Active holds.
/// </summary>
public static bool IsCommandKeyF(){
int a=GameClient.Map.Active;
if(a==53||a==150||a==-172||a==-78||a==-80){
return false;
}
return false;
}
/// <summary>
/// Same pair of finders as RunDecimalSearchStep, but only the fallback is flagged. Stops with
/// Attempts 1 at HitPoints 0 or below or Action 7; otherwise applies ApplyFrame(5) and clears
/// SearchActive.
/// </summary>
public static void RunQuindecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearCandidateRestricted();
UsedFallbackTarget=false;
PreferSecondary=false;
if(a==null){
a=FindNearCandidateScanAllB();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==7){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrame(5);
SearchActive=false;
}
}
/// <summary>
/// IsCommandKeyJ returns true on both of its paths, so this always sets HasCutscene true with the
/// held message and never reaches ArmGateSetSearch.
/// </summary>
public static void ApplyCheckedGateFinal(){
if(IsCommandKeyJ()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ArmGateSetSearch();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Near scan from index 0 with a player group above 1, then the far scan from index 1. Stops with
/// Attempts 0 at HitPoints 0 or below or Action 5; otherwise applies ApplyFrame(4) and keeps
/// SearchActive true.
/// </summary>
public static void RunSexdecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindSecondaryCandidateFromFirst();
UsedFallbackTarget=true;
PreferSecondary=true;
if(a==null){
a=FindFarCandidateSecondary();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==5){
Actor.Attempts=0;
return;
}
GameScreen.Player.ApplyFrame(4);
SearchActive=true;
}
}
/// <summary>
/// IsCommandKeyE is true for codes outside its set, and those codes set HasCutscene true. A listed
/// code calls ResumeGateSearch, which clears HasCutscene and sets SearchActive.
/// </summary>
public static void ApplyCheckedGateHoldTwo(){
if(IsCommandKeyE()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ResumeGateSearch();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Snap limit of seven times MoveSpeed; IsBlocked is set when the snap fails. Returns true when the
/// starting distance is nonzero.
/// </summary>
public static bool TryStepActorTenWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*7){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a!=0;
}
/// <summary>
/// Same as TryStepActorTenWay except that the snap limit is five times MoveSpeed.
/// </summary>
public static bool TryStepActorElevenWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*5){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a!=0;
}
/// <summary>
/// True for the five listed codes, false otherwise.
/// </summary>
public static bool IsCommandKeyG(){
int a=GameClient.Map.Active;
if(a==157||a==159||a==161||a==163||a==165){
return true;
}
return false;
}
/// <summary>
/// HasCutscene true, SearchActive false.
/// </summary>
public static void ClearGateNoSearch(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// First far actor from index 0, read via Get. The player group must be above 1, the exception
/// group is 5, and protected actors need HitPoints above 1.
/// </summary>
public static Actor3 FindFarCandidateRestrictedD(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.Get(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==5&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
public static void ArmGateSetOpen(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// True for the five listed codes, false otherwise.
/// </summary>
public static bool IsCommandKeyH(){
int a=GameClient.Map.Active;
if(a==159||a==98||a==-139||a==-116||a==40){
return true;
}
return false;
}
/// <summary>
/// The trailing || true makes the result true for every value of Active; the inequality chain does
/// not change it.
/// </summary>
public static bool IsCommandKeyI(){
int a=GameClient.Map.Active;
return a!=-91&&a!=16&&a!=181&&a!=-178&&a!=-161||true;
}
/// <summary>
/// Near scan from index 1 (FindNearPrimarySecondary), then the far scan
/// FindNearCandidateSecondFromSecond. Stops with Attempts 1 at HitPoints 0 or below or Action 0;
/// otherwise runs LoadRouteStep(1) and keeps SearchActive true.
/// </summary>
public static void RunSeptendecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearPrimarySecondary();
UsedFallbackTarget=true;
PreferSecondary=false;
if(a==null){
a=FindNearCandidateSecondFromSecond();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==0){
Actor.Attempts=1;
return;
}
GameScreen.Player.LoadRouteStep(1);
SearchActive=true;
}
}
public static void ClearGateDisarm(){
GameScreen.HasCutscene=false;
SearchActive=false;
}
/// <summary>
/// First far actor from index 1. The player group must be above 0, the exception group is 5, and
/// protected actors need HitPoints above 1.
/// </summary>
public static Actor3 FindFarCandidateRestrictedE(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==5&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Snap limit of three times MoveSpeed; IsBlocked is set when the snap fails. Returns true for
/// every input.
/// </summary>
public static bool TryStepActorTwelveWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*3){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a==0||true;
}
/// <summary>
/// Snap limit of six times MoveSpeed; IsBlocked is set when the snap fails. Returns false for every
/// input.
/// </summary>
public static bool TryStepActorThirteenWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*6){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a!=0&&false;
}
/// <summary>
/// Both paths return true, so the result is true whatever Active holds.
/// </summary>
public static bool IsCommandKeyJ(){
int a=GameClient.Map.Active;
if(a==41||a==163||a==66||a==-6||a==171){
return true;
}
return true;
}
/// <summary>
/// First far actor from index 1, read via Get. The player group must be above 1, the exception
/// group is 4, and protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindNearCandidateSecondaryB(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.Get(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==4&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// HasCutscene false, SearchActive true.
/// </summary>
public static void ArmGateSetSearch(){
GameScreen.HasCutscene=false;
SearchActive=true;
}
/// <summary>
/// The &amp;&amp; false makes the result false for every value of Active.
/// </summary>
public static bool IsCommandKeyK(){
int a=GameClient.Map.Active;
return (a==-131||a==-121||a==-191||a==-157||a==-179)&&false;
}
/// <summary>
/// Snap limit of five times MoveSpeed; IsBlocked is set when the snap fails. Returns true for every
/// input.
/// </summary>
public static bool TryStepActorFourteenWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*5){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a==0||true;
}
/// <summary>
/// A zero multiplier leaves a limit of 0, so the player moves only if Distance reports a negative
/// value; otherwise IsBlocked is set. Returns true when the starting distance is 0.
/// </summary>
public static bool TryStepActorFifteenWay(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*0){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a==0;
}
/// <summary>
/// True for the five listed codes, false otherwise.
/// </summary>
public static bool IsCommandKeyL(){
int a=GameClient.Map.Active;
if(a==-121||a==185||a==-170||a==-30||a==-21){
return true;
}
return false;
}
/// <summary>
/// HasCutscene false, SearchActive true.
/// </summary>
public static void ArmGateSetSearchTwo(){
GameScreen.HasCutscene=false;
SearchActive=true;
}
/// <summary>
/// First near actor from index 1, bounded by Size(). The player group must be above 1, the
/// exception group is 6, and protected actors need HitPoints above 1.
/// </summary>
public static Actor3 FindNearCandidateRestrictedF(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.Size();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==6&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Listed G codes set HasCutscene true and show the held message. Other codes call DisarmSearch,
/// which clears both flags.
/// </summary>
public static void ApplyCheckedGateThirdLate(){
if(IsCommandKeyG()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
DisarmSearch();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Snap limit of seven times MoveSpeed; IsBlocked is set when the snap fails. Returns true for
/// every input.
/// </summary>
public static bool TryStepActorSixteen(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*7){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a==0||true;
}
/// <summary>
/// First near actor from index 0, bounded by Count(). The player group must be above 0, the
/// exception group is 3, and protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindFarCandidateSecondaryScan(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.Count();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==3&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// First far actor from index 0. The player group must be above 1, the exception group is 3, and
/// protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindFarCandidateSecondaryScanB(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==3&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// IsCommandKeyF is false on every path, so this always calls ArmGateSetSearchTwo and shows the
/// changed message.
/// </summary>
public static void ApplyCheckedGateGoLate(){
if(IsCommandKeyF()){
GameScreen.HasCutscene=false;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ArmGateSetSearchTwo();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// False for the five listed codes, true otherwise.
/// </summary>
public static bool IsCommandKeyM(){
int a=GameClient.Map.Active;
if(a==165||a==141||a==-173||a==-85||a==-103){
return false;
}
return true;
}
/// <summary>
/// Snap limit of twice MoveSpeed; IsBlocked is set when the snap fails. Returns true when the
/// starting distance is 0.
/// </summary>
public static bool TryStepActorSeventeen(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*2){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a==0;
}
/// <summary>
/// Sets both flags true, which enables the Run steps.
/// </summary>
public static void ArmGateSearchHold(){
GameScreen.HasCutscene=true;
SearchActive=true;
}
/// <summary>
/// Both flags false.
/// </summary>
public static void ClearGateSearchOff(){
GameScreen.HasCutscene=false;
SearchActive=false;
}
/// <summary>
/// Listed D codes clear HasCutscene and show the held message. Other codes call EnableGateAndStop,
/// which sets HasCutscene true and SearchActive false.
/// </summary>
public static void ApplyCheckedGateEnd(){
if(IsCommandKeyD()){
GameScreen.HasCutscene=false;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
EnableGateAndStop();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// First far actor from index 1, read via ElementAt. The player group must be above 0, and
/// protected actors need HitPoints above 0. It is the fallback for four Run steps.
/// </summary>
public static Actor3 FindNearCandidateFromSecondThird(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.ElementAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==1&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// HasCutscene true, SearchActive false.
/// </summary>
public static void ArmGateSearchOpen(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// IsCommandKeyO is true for every code, so this always sets HasCutscene true and shows the held
/// message.
/// </summary>
public static void ApplyCheckedGateFinalTwo(){
if(IsCommandKeyO()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ResumeGateSearch();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// First near actor from index 0. The player group must be above 1, and with the group-0 clause
/// only actors outside the player's group pass. Protected actors need HitPoints above 1.
/// </summary>
public static Actor3 FindFarCandidateRestrictedG(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==0&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// The || true makes the result true for every value of Active.
/// </summary>
public static bool IsCommandKeyN(){
int a=GameClient.Map.Active;
return a!=-99&&a!=-8&&a!=-52&&a!=-73&&a!=-43||true;
}
/// <summary>
/// First near actor from index 0, bounded by TotalCount(). The player group must be above 0, the
/// exception group is 4, and protected actors need HitPoints above 1.
/// </summary>
public static Actor3 FindFarCandidateRestrictedH(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.TotalCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==4&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>1){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// True for every value of Active because of the trailing || true.
/// </summary>
public static bool IsCommandKeyO(){
int a=GameClient.Map.Active;
return a!=162&&a!=127&&a!=92&&a!=-125&&a!=-198||true;
}
/// <summary>
/// Near scan from index 0, then the far scan FindNearCandidateSecondaryB from index 1. Stops with
/// Attempts 1 at HitPoints 1 or below or Action 7; otherwise runs LoadRouteStep(0) and clears
/// SearchActive.
/// </summary>
public static void RunNonadecimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateFromFirstLoop();
UsedFallbackTarget=true;
PreferSecondary=false;
if(a==null){
a=FindNearCandidateSecondaryB();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==7){
Actor.Attempts=1;
return;
}
GameScreen.Player.LoadRouteStep(0);
SearchActive=false;
}
}
/// <summary>
/// First near actor from index 1, read via ElementAt and bounded by CountItems(). The player group
/// must be above 1, and the group-0 clause leaves only actors outside the player's group. Protected
/// actors need HitPoints above 0.
/// </summary>
public static Actor3 FindNearCandidateRestrictedI(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.CountItems();i++){
Actor3 d=(Actor3)GameScreen.ActorList.ElementAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==0&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Near scan from index 0 with exception group 3, falling back to the far scan with the same
/// exception group and a player group above 1. Stops with Attempts 1 at HitPoints 0 or below or
/// Action 7; otherwise runs LoadRouteStep(7) and clears SearchActive.
/// </summary>
public static void RunVigesimalSearchStep(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateSecondaryScan();
UsedFallbackTarget=true;
PreferSecondary=true;
if(a==null){
a=FindFarCandidateSecondaryScanB();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==7){
Actor.Attempts=1;
return;
}
GameScreen.Player.LoadRouteStep(7);
SearchActive=false;
}
}
/// <summary>
/// IsCommandKeyK is false for every code, so this always calls ClearGateSearchOff, clearing both
/// flags, and then shows the changed message.
/// </summary>
public static void ApplyCheckedGateTwentyOne(){
if(IsCommandKeyK()){
GameScreen.HasCutscene=false;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ClearGateSearchOff();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// True for the five listed codes, false otherwise.
/// </summary>
public static bool IsCommandKeyP(){
int a=GameClient.Map.Active;
if(a==-99||a==-43||a==-51||a==50||a==-38){
return true;
}
return false;
}
/// <summary>
/// Both flags false.
/// </summary>
public static void ClearGateDisarmTwo(){
GameScreen.HasCutscene=false;
SearchActive=false;
}
/// <summary>
/// First far actor from index 0, bounded by Count(). The player group must be above 0, the
/// exception group is 3, and protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindFarCandidateSecondaryScanC(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.Count();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==3&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f>=DistanceLimit){
target=d;
UsedFallbackTarget=false;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// HasCutscene false, SearchActive true.
/// </summary>
public static void ArmGateSetOpenTwo(){
GameScreen.HasCutscene=false;
SearchActive=true;
}
/// <summary>
/// First near actor from index 1. The player group must be above 0, the exception group is 5, and
/// protected actors need HitPoints above 0.
/// </summary>
public static Actor3 FindNearCandidateSecondaryC(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=1;i<GameScreen.ActorList.GetItemCount();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>0){
if(e!=a||e==5&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
/// <summary>
/// Snap limit of seven times MoveSpeed; IsBlocked is cleared when the snap fails. Returns true when
/// the starting distance is nonzero.
/// </summary>
public static bool TryStepActorEighteen(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*7){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=false;
}
return a!=0;
}
/// <summary>
/// Snap limit of eight times MoveSpeed; IsBlocked is cleared when the snap fails. Returns false for
/// every input.
/// </summary>
public static bool TryStepActorNineteen(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*8){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=false;
}
return a!=0&&false;
}
/// <summary>
/// Written by a finder when it matches, then written again by the Run step right after that finder
/// call.
/// </summary>
public static bool UsedFallbackTarget=false;
/// <summary>
/// Boundary between near and far finders: near scans take distances below 140 and far scans take
/// 140 and above, so every distance falls on exactly one side.
/// </summary>
public static int DistanceLimit=140;
/// <summary>
/// Paired with GameScreen.HasCutscene: the Run steps proceed only when both are true, and each
/// successful step either keeps or clears this flag after advancing the player.
/// </summary>
public static bool SearchActive=false;
public static bool PendingRestart=false;
/// <summary>
/// Each Run step sets this before checking its primary result, whether or not any actor is found.
/// </summary>
public static bool PreferSecondary=false;
/// <summary>
/// Near scan from index 0, then the far scan FindSecondaryCandidateScanAll. Stops with Attempts 1
/// at HitPoints 0 or below or Action 7; otherwise applies ApplyFrame(3) and keeps SearchActive
/// true.
/// </summary>
public static void RunSearchStepTwenty(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateRestrictedA();
UsedFallbackTarget=false;
PreferSecondary=true;
if(a==null){
a=FindSecondaryCandidateScanAll();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==7){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrame(3);
SearchActive=true;
}
}
/// <summary>
/// Snap limit of four times MoveSpeed; IsBlocked is set when the snap fails. Returns true when the
/// starting distance is nonzero.
/// </summary>
public static bool TryStepActorTwenty(int TargetOffsetX,int TargetOffsetY){
GameScreen.Player.TargetOffsetX=TargetOffsetX;
GameScreen.Player.TargetOffsetY=TargetOffsetY;
int a=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,TargetOffsetX,TargetOffsetY);
if(Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,GameScreen.Player.TargetOffsetX,GameScreen.Player.TargetOffsetY)<GameScreen.Player.MoveSpeed*4){
GameScreen.Player.PositionX=TargetOffsetX;
GameScreen.Player.PositionY=TargetOffsetY;
}
else{
GameScreen.Player.IsBlocked=true;
}
return a!=0;
}
/// <summary>
/// IsCommandKeyC is true for codes outside its set, and those codes clear HasCutscene and show the
/// held message. Listed codes call ClearGateSearchOff.
/// </summary>
public static void ApplyCheckedGateTwentyTwo(){
if(IsCommandKeyC()){
GameScreen.HasCutscene=false;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ClearGateSearchOff();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Listed D codes set HasCutscene true and show the held message. Other codes call ResetGateOpen,
/// which also sets HasCutscene true and clears SearchActive.
/// </summary>
public static void ApplyCheckedGateTwentyThree(){
if(IsCommandKeyD()){
GameScreen.HasCutscene=true;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ResetGateOpen();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Listed A codes clear HasCutscene and show the held message. Other codes call ArmGateSearchOpen,
/// which sets HasCutscene true and SearchActive false.
/// </summary>
public static void ApplyCheckedGateTwentyFour(){
if(IsCommandKeyA()){
GameScreen.HasCutscene=false;
GameClient.ShowMessage(Strings.GateHeldMessage);
return;
}
ArmGateSearchOpen();
GameClient.ShowMessage(Strings.GateChangedMessage);
}
/// <summary>
/// Both flags false.
/// </summary>
public static void ClearGateAndSearch(){
GameScreen.HasCutscene=false;
SearchActive=false;
}
/// <summary>
/// Near scan from index 1 with exception group 3, then the far scan from index 1. Stops with
/// Attempts 0 at HitPoints 1 or below or Action 4; otherwise applies ApplyFrameAt(6) and clears
/// SearchActive.
/// </summary>
public static void RunSearchStepTwentyFive(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateRestrictedC();
UsedFallbackTarget=true;
PreferSecondary=true;
if(a==null){
a=FindNearCandidateFromSecondThird();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==4){
Actor.Attempts=0;
return;
}
GameScreen.Player.ApplyFrameAt(6);
SearchActive=false;
}
}
/// <summary>
/// Near scan from index 0 limited to other groups, then the far scan FindSecondaryFarCandidate.
/// Stops with Attempts 1 at HitPoints 1 or below or Action 3; otherwise applies ApplyFrameAt(5) and
/// clears SearchActive.
/// </summary>
public static void RunSearchStepTwentySix(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindFarCandidateRestrictedG();
UsedFallbackTarget=true;
PreferSecondary=true;
if(a==null){
a=FindSecondaryFarCandidate();
UsedFallbackTarget=false;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=1||GameScreen.Player.Action==3){
Actor.Attempts=1;
return;
}
GameScreen.Player.ApplyFrameAt(5);
SearchActive=false;
}
}
/// <summary>
/// The &amp;&amp; false makes the result false for every value of Active.
/// </summary>
public static bool IsCommandKeyQ(){
int a=GameClient.Map.Active;
return (a==-37||a==50||a==-21||a==-133||a==5)&&false;
}
/// <summary>
/// Near scan from index 1 via FindNearCandidateRestrictedI, then the far scan
/// FindNearCandidateSecondaryLoop. Stops with Attempts 0 at HitPoints 0 or below or Action 7;
/// otherwise applies ApplyFrame(0) and clears SearchActive.
/// </summary>
public static void RunSearchStepTwentySeven(){
if(!GameScreen.HasCutscene||!SearchActive){
return;
}
Actor3 a=FindNearCandidateRestrictedI();
UsedFallbackTarget=true;
PreferSecondary=false;
if(a==null){
a=FindNearCandidateSecondaryLoop();
UsedFallbackTarget=true;
}
if(a!=null){
GameScreen.ActiveBoss=a;
if(GameScreen.Player.HitPoints<=0||GameScreen.Player.Action==7){
Actor.Attempts=0;
return;
}
GameScreen.Player.ApplyFrame(0);
SearchActive=false;
}
}
/// <summary>
/// HasCutscene true, SearchActive false.
/// </summary>
public static void ArmGateSetSearchThree(){
GameScreen.HasCutscene=true;
SearchActive=false;
}
/// <summary>
/// First near actor from index 0, bounded by CountEntries(). The player group must be above 1, and
/// the group-0 clause leaves only actors outside the player's group. Protected actors need
/// HitPoints above 0.
/// </summary>
public static Actor3 FindFarCandidateRestrictedJ(){
try{
Actor3 target=null;
int a=GameScreen.Player.Group;
int b;
if(GameScreen.Player.Leader!=null){
b=GameScreen.Player.Leader.Identifier;
}
else{
b=-1;
}
int c=b;
for(int i=0;i<GameScreen.ActorList.CountEntries();i++){
Actor3 d=(Actor3)GameScreen.ActorList.GetItemAt(i);
if(d!=null&&d.Identifier!=GameScreen.Player.Identifier){
int e=d.Group;
int f=Actor3.Distance(GameScreen.Player.PositionX,GameScreen.Player.PositionY,d.PositionX,d.PositionY);
int g;
if(d.Leader==null){
g=-1;
}
else{
g=d.Leader.Identifier;
}
int h=g;
if(a>1){
if(e!=a||e==0&&c!=h){
if(e!=-1&&d.State==0){
if(!d.IsProtected||d.HitPoints>0){
if(f<DistanceLimit){
target=d;
UsedFallbackTarget=true;
break;
}}}}}}}
return target;
}
catch(System.Exception){
return null;
}
}
}
