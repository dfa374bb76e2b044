-- RALRITIX.CoreLib: the relations its SQL reads and writes, in their plainest working form.
-- Loaded by db/setup; safe to load again.
create schema if not exists dict;
create schema if not exists busi;
create schema if not exists up;

-- 字典
create table if not exists dict.dept_dict (code varchar(32) primary key, name varchar(64), alias varchar(64),
    out_in_patient varchar(8), internal_surgery varchar(8), input_code varchar(32), parent_id varchar(32), order_id smallint);
create table if not exists dict.diagnosis_dict (diagnosis_code varchar(32) primary key, diagnosis_name varchar(128));
create table if not exists dict.gender_dict (gender_code integer primary key, gender_name varchar(16), order_id integer);
create table if not exists dict.test_type (test_type_id varchar(32) primary key, test_type_name varchar(64), parent_id varchar(32));
create table if not exists dict.operate_type_dict (operate_type_id varchar(20) primary key, operate_type_name varchar(64),
    operate_type_desc varchar(256));
create table if not exists dict.device_teyp_dict (device_teyp_id varchar(32) primary key, device_teyp_name varchar(64),
    pratent_id varchar(32), device_desc varchar(256), device_forctotory varchar(128), device_version varchar(64),
    input_code varchar(32), order_id integer);
create table if not exists dict.device_dict (device_id integer primary key, dept_code varchar(32));
create table if not exists up.users (id varchar(32) primary key, main_dept_code varchar(32));

-- 业务
create table if not exists busi.medical_examination (medical_exam_id varchar(32) primary key, patient_id varchar(16),
    device_id varchar(16), device_type varchar(50), share_status integer, change_time timestamp, examination_status integer);
create table if not exists busi.operate_record (medical_exam_id varchar(32), operate_id varchar(32), operate_time timestamp,
    doct_id varchar(32), doct_name varchar(32), operate_type_id varchar(20), doct_dept varchar(32), "Desc" varchar(256),
    object_id varchar(32), primary key (medical_exam_id, operate_id));

-- 统计
create table if not exists busi.operate (device_id integer, device_name varchar(64), device_status varchar(16),
    device_teyp_name varchar(64), device_forctotory varchar(128), name varchar(64), ordernum varchar(32),
    test_type_name varchar(64));
create table if not exists busi.diagnose (medical_exam_id varchar(32), name varchar(64), age varchar(16),
    gender_name varchar(16), dept_name varchar(64), report_doct_name varchar(32), report_time timestamp,
    diagnose varchar(1024), qtc varchar(16), t varchar(16), qrs varchar(16), pw varchar(16), qrsd varchar(16),
    pr varchar(16), hr varchar(16), qt varchar(16), p varchar(16));
create table if not exists busi.doct (id varchar(32), true_name varchar(32), main_dept_name varchar(64),
    medical_exam_id varchar(32), test_type_id varchar(32), parent_id varchar(32), operate_type_id varchar(20),
    operate_time timestamp);

-- 科室易用度: ApplyReadList's own query with no condition
create or replace view busi.dept as
select d.code, d.name,
    (select count(de.device_id) from dict.device_dict de where de.dept_code = d.code) as deviceNum,
    (select count(u.id) from up.users u where u.main_dept_code = d.code) as userNum,
    (select count(*) from busi.operate_record o where o.operate_type_id = '2' and o.doct_dept = d.code) as operateNum
from dict.dept_dict d order by operateNum desc, userNum desc, deviceNum;

-- 医师工作量: DoctReadList's own query with no condition
create or replace function busi.get_viewdoctcount()
returns table (true_name varchar, main_dept_name varchar, id varchar, ecg bigint, hotler bigint, cases bigint, abp bigint,
    countSum bigint, Diagnoseecg bigint, Diagnosehotler bigint, Diagnosecases bigint, Diagnoseabp bigint, Diagnosecount bigint)
language sql stable as $$
select m.true_name, m.main_dept_name, m.id, m.ecg, m.hotler, m.cases, m.abp, m.ecg + m.hotler + m.cases + m.abp,
    m.de, m.dh, m.dc, m.da, m.de + m.dh + m.dc + m.da
from (select t.true_name, t.main_dept_name, t.id,
        (select count(distinct tt.medical_exam_id) from busi.doct tt where (tt.test_type_id = '1000' or tt.parent_id = '1000')
            and tt.true_name = t.true_name and tt.operate_type_id = '2') as ecg,
        (select count(distinct tt.medical_exam_id) from busi.doct tt where (tt.test_type_id = '2000' or tt.parent_id = '2000')
            and tt.true_name = t.true_name and tt.operate_type_id = '2') as hotler,
        (select count(distinct tt.medical_exam_id) from busi.doct tt where (tt.test_type_id = '3000' or tt.parent_id = '3000')
            and tt.true_name = t.true_name and tt.operate_type_id = '2') as cases,
        (select count(distinct tt.medical_exam_id) from busi.doct tt where (tt.test_type_id = '4000' or tt.parent_id = '4000')
            and tt.true_name = t.true_name and tt.operate_type_id = '2') as abp,
        (select count(distinct tt.medical_exam_id) from busi.doct tt where (tt.test_type_id = '1000' or tt.parent_id = '1000')
            and tt.true_name = t.true_name and (tt.operate_type_id = '5' or tt.operate_type_id = '6')) as de,
        (select count(distinct tt.medical_exam_id) from busi.doct tt where (tt.test_type_id = '2000' or tt.parent_id = '2000')
            and tt.true_name = t.true_name and (tt.operate_type_id = '5' or tt.operate_type_id = '6')) as dh,
        (select count(distinct tt.medical_exam_id) from busi.doct tt where (tt.test_type_id = '3000' or tt.parent_id = '3000')
            and tt.true_name = t.true_name and (tt.operate_type_id = '5' or tt.operate_type_id = '6')) as dc,
        (select count(distinct tt.medical_exam_id) from busi.doct tt where (tt.test_type_id = '4000' or tt.parent_id = '4000')
            and tt.true_name = t.true_name and (tt.operate_type_id = '5' or tt.operate_type_id = '6')) as da
    from busi.doct t group by t.true_name, t.main_dept_name, t.id) m
order by 8 desc, 12;
$$;
