CREATE TABLE tbl_client (ID int, client_id varchar(50), F_name varchar(50), L_name varchar(50), Mobile varchar(20));
CREATE TABLE tbl_Ticket (ID int, TicketId varchar(50), ClientId varchar(50), DateofIssue varchar(20));
CREATE TABLE tbl_employee (EmpId int, Firstname varchar(50), Lastname varchar(50));
CREATE TABLE tbl_Service (Serviceid int, Lenghtoftime int);
